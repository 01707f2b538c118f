// Stand-in for the fracturing asset's FracturedObject (not served): its chunks are its children,
// and ResetChunks puts them back at the poses that they had when it woke.
using UnityEngine;

public class FracturedObject : MonoBehaviour
{
    Vector3[] chunkPositions;
    Quaternion[] chunkRotations;

    void Awake()
    {
        chunkPositions = new Vector3[transform.childCount];
        chunkRotations = new Quaternion[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            chunkPositions[i] = transform.GetChild(i).localPosition;
            chunkRotations[i] = transform.GetChild(i).localRotation;
        }
    }

    public void ResetChunks()
    {
        for (int i = 0; i < chunkPositions.Length; i++)
        {
            transform.GetChild(i).localPosition = chunkPositions[i];
            transform.GetChild(i).localRotation = chunkRotations[i];
        }
    }
}
