/*
 * IController that always reports full throttle and steers on Y from touches. Holding the left
 * half of the screen gives −1, the right half +1, and no press gives 0.
 */
using UnityEngine;

public class ScreenClick : MonoBehaviour, IController
{
    float rotateSpeed = 0;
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
        // `rotateSpeed` keeps its last value once `Update` stops on an inactive object, so this
        // guard reports 0 instead.
        if (!gameObject.activeInHierarchy)
        {
            return 0;
        }
        return rotateSpeed;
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
    private void Update()
    {
        // `GetKey` already covers the press frame, so this branch runs on every frame the button
        // is down.
        if (Input.GetKeyDown(KeyCode.Mouse0) | Input.GetKey(KeyCode.Mouse0))
        {
            if (Input.mousePosition.x < Screen.width / 2)
            {
                rotateSpeed = -1;
            }
            else
            {
                rotateSpeed = 1;
            }
        }
        else
        {
            rotateSpeed = 0;
        }
    }
}
