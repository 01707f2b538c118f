/*
 * Turns an animal's direction into controller input. Each physics step, `moveDir` is eased toward
 * the normalized direction while its length exceeds `rangeLimit`, and toward zero otherwise. The
 * getters report the normalized x and z of `moveDir`, so the easing changes the heading rather
 * than the strength.
 */
using UnityEngine;
using UnityEngine.Events;
using System;

internal class AnimalsController : MonoBehaviour, IController
{
    [SerializeField]
    bool enable;
    [SerializeField]
    Animals animals;
    [SerializeField]
    float speed = 20f;
    [SerializeField]
    float rangeLimit = 3f;

    Vector3 dir = Vector3.zero;
    public void SetLimit()
    {
        // Replaces the serialized threshold with a random value between 0.7 and 1.3.
        rangeLimit = UnityEngine.Random.Range(0.7f,1.3f);
    }
    public Vector3 Dir
    {
        get {
            if (animals != null)
            {
                // With no `Animals` assigned, the local `dir` is used. Nothing shown changes it
                // from zero, so the input then eases to rest.
                return animals.Dir;
            }
           return dir; 
        }
    }

    Vector3 moveDir = Vector3.zero;
    private void FixedUpdate()
    {
        if (Dir.magnitude > rangeLimit)
        {
            // In `FixedUpdate`, `deltaTime` is the fixed step. With speed 20 and a 0.02 step, the
            // vector moves at most 0.4 per step.
            moveDir = Vector3.MoveTowards(moveDir, Dir.normalized, Time.deltaTime * speed);
        }
        else
        {
            moveDir = Vector3.MoveTowards(moveDir, Vector3.zero, Time.deltaTime * speed);
        }
    }

    public float GetMoveHorizontal()
    {
        return moveDir.normalized.x;
    }

    public float GetMoveThrottle()
    {
        return moveDir.normalized.z;
    }

    public float GetMoveVertical()
    {
        return 0;
    }

    public float GetRotateX()
    {
        return 0;
    }

    public float GetRotateY()
    {
        return 0;
    }

    public float GetRotateZ()
    {
        return 0;
    }

    public void OnReset()
    {

    }

    public void OnStart()
    {

    }
}
