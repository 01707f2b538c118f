/*
 * Hands out follower slot positions around a leader Ball in concentric rings and tracks which
 * follower holds which slot. GetTarget pops the first free slot, generating six more rings when
 * none remain; RemoveTarget returns a follower's slot to the free list. Clear restarts generation
 * and drops every slot and follower.
 */
using System.Collections.Generic;
using UnityEngine;
class FollowerTarget : MonoBehaviour
{
    Ball leader;
    public Ball Leader
    {
        get
        {
            if (leader == null)
            {
                leader = GetComponent<Ball>();
            }
            return leader;
        }
    }

    Dictionary<Animals, Vector3> followerDic = new Dictionary<Animals, Vector3>();
    //跟随者的局部坐标，配合offset防止重合，配合rot防止位置错误
    public Dictionary<Animals, Vector3> FollowerDic => followerDic;
    //局部实际位置
    List<Vector3> inUseTarget = new List<Vector3>();
    //预计位置
    List<Vector3> unUseTarget = new List<Vector3>();

    /// <summary>
    /// Number of rings built per CreateTarget batch.
    /// </summary>
    int roundMax = 6;

    float radius = 0.7f;

    int createCount = 1;

    int roundCount = 0;
    public int GetFollowerCount()
    {
        return followerDic.Count;
    }

    public void AddFollower(Animals animals, Vector3 pos)
    {
        if (!followerDic.ContainsKey(animals))
        {
            followerDic.Add(animals, pos);
        }
        else
        {
            Debug.Log("有这个人了");
        }
    }

    void CreateTarget()
    {

        // Batch n covers rings 6(n-1)+1 through 6n; e.g. the second batch builds rings 7 to 12.
        int start = 1;
        if (createCount > 1)
            start = roundMax * (createCount - 1) + 1;
        for (int i = start; i <= roundMax * createCount; i++)
        {
            roundCount++;
            for (int j = 0; j < i * 6; j++)
            {
                // Ring i has i*6 slots at radius i*0.7, spread evenly over a full turn.
                float x = Mathf.Sin((360f / ((i * 6)) * j) * Mathf.PI / 180f) * i * radius;
                float z = Mathf.Cos((360f / ((i * 6)) * j) * Mathf.PI / 180f) * i * radius;
                Vector3 p = new Vector3(x, 1, z);
                unUseTarget.Add(p);
            }

        }
        createCount++;

    }

    public Vector3 GetTarget()
    {
        Vector3 target = Vector3.zero;
        if (unUseTarget.Count > 0)
        {

            target = unUseTarget[0];
            unUseTarget.RemoveAt(0);
        }
        else
        {
            CreateTarget();
            // Recursion ends after one batch because every ring adds at least six slots.
            target = GetTarget();

        }

        return target;
    }

    public void RemoveTarget(Animals animals)
    {
        if (followerDic.ContainsKey(animals))
        {
            // A freed slot joins the end of the free list and is handed out only after every slot
            // already queued.
            unUseTarget.Add(followerDic[animals]);
            followerDic.Remove(animals);
        }
    }
    public void Clear()
    {
        // Restarting at batch 1 means the next GetTarget rebuilds rings from the innermost.
        createCount = 1;
        followerDic.Clear();
        unUseTarget.Clear();
    }
}
