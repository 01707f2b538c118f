/*
 * Deactivates its object timeLong seconds after each enable, firing OnFinish first when a handler
 * is set; OnEnable restarts the clock.
 */
using UnityEngine;

public class EffectTimeTrigger : MonoBehaviour
{

    private float time;
    public Event OnFinish;
    public float timeLong = 1;
    private void OnEnable()
    {
        time = Time.time;
    }


    void Update()
    {
        //计时关闭

        if (Time.time - time > timeLong)
        {
            if (OnFinish != null)
                OnFinish();
            gameObject.SetActive(false);
        }
    }


    public delegate void Event();
}
