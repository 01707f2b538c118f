/*
 * Holds serialized references to a colliders object, a canvas and a text object plus an offset
 * value; its Awake and Update bodies run no code.
 */
using UnityEngine;
public class TextScale : MonoBehaviour
{
    [SerializeField]
    private GameObject Colliders;
    [SerializeField]
    private GameObject Canvas;
    [SerializeField]
    private GameObject Text;
    private float Offset;
    private void Awake()
    {
        
    }

    void Update()
    {
    }
}
