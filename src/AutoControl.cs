/*
 * Fixed IController with no state. It always answers full forward throttle (1) and zero on every
 * other axis, so a body using it only drives straight ahead.
 */
using UnityEngine;

public class AutoControl : MonoBehaviour, IController
{
    public float GetMoveHorizontal()
    {
       return 0;
    }

    public float GetMoveThrottle()
    {
        return 1;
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
