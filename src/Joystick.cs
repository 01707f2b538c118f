/*
 * On-screen virtual joystick that also acts as an IController. A press outside the UI places the
 * ring where the press began. While the press is held, the offset from the ring centre, clamped to
 * `Range`, becomes `moveDir`. Release hides the visuals but keeps the last direction. `moveDir`
 * falls back to straight back whenever the component is enabled or disabled, and `Range` is sized
 * from the canvas at start.
 */
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine;

public class Joystick : MonoBehaviour,IController
{
    private static Joystick instance;
    private Vector2 start_pos;

    [SerializeField]
    private Image dragRing;
    [SerializeField]
    private Image dragBall;
    private Transform target;

    /// <summary>
    /// The default (0,0,−1) makes the throttle read −1 until the first drag.
    /// </summary>
    private Vector3 moveDir = Vector3.back;

    private float range = 100;

    private float speed = 25;
    public static Joystick Instance { get { return instance; } }
    public float Range
    {
        get
        {
            return range;
        }

        set
        {
            range = value;
            // `sizeDelta` is the ring's full width, so its visible radius is `Range / 2`.
            dragRing.GetComponent<RectTransform>().sizeDelta = Vector2.one * range;
        }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {
        ImageFit();
        dragBall.gameObject.SetActive(false);
        dragRing.gameObject.SetActive(false);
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

    void Update()
    {
        JoystickControl();
    }

    Vector2 virtualMousePos;
    private void JoystickControl()
    {
        // Mouse positions are shifted by the screen centre to get the ring's local position, and
        // shifted back to compare with the mouse.
        Vector3 centerPos = new Vector3(Screen.width / 2, Screen.height / 2,0);

        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            if (UIManager.Instance.IsTouchOutUI())
            {
                // The ring is placed where the press began, and shown with the knob, unless the
                // press lands on UI.
                dragRing.transform.localPosition = Input.mousePosition- centerPos;
                dragRing.gameObject.SetActive(true);
                dragBall.gameObject.SetActive(true);
            }
        }
        if (Input.GetKey(KeyCode.Mouse0))
        {
            if (UIManager.Instance.IsTouchOutUI())
            {
                start_pos = dragRing.GetComponent<RectTransform>().localPosition + centerPos;
                Vector2 slider_pos = Input.mousePosition;
                Vector2 dif = slider_pos - start_pos;
                // With a Range of 100, an offset of (300,400) has length 500 and is clamped to
                // (60,80). That gives `moveDir` (0.6, 0, 0.8).
                dif = dif.normalized * Mathf.Min(dif.magnitude, Range);
                // Offsets of 0.01 pixels or less keep the previous direction instead of giving a
                // zero vector.
                if (dif.magnitude > 0.01f)
                {
                    moveDir = new Vector3(dif.x / Range, 0, dif.y / Range);
                }
                // The knob sits at half the clamped offset, so it travels at most `Range / 2` and
                // stays on the ring's edge.
                dragBall.GetComponent<RectTransform>().localPosition = start_pos + dif/2 - new Vector2(centerPos.x, centerPos.y);

                UpdateRotateY();
            }

        }
        // Release does not clear `moveDir`, so a body driven by this keeps its last heading.
        if (Input.GetKeyUp(KeyCode.Mouse0))
        {
            start_pos = Vector2.zero;
            dragBall.gameObject.SetActive(false);
            dragRing.gameObject.SetActive(false);
        }
    }
    private void UpdateRotateY()
    {
    }
    private void OnDisable()
    {
        moveDir = Vector3.back;
        

    }
    public void Exit()
    {
        dragBall.gameObject.SetActive(false);
        dragRing.gameObject.SetActive(false);
    }

    void ImageFit()
    {
        Debug.Log(Screen.width);
         var canvas = GetComponentInParent<Canvas>();
        // A 1080×1920 canvas gives min(1080/4, 1920/7) = min(270, 274.3) = 270.
        Range = Mathf.Min(canvas.GetComponent<RectTransform>().rect.width/4, canvas.GetComponent<RectTransform>().rect.height / 7);
    }

    /// <summary>
    /// Returns the angle between `from` and the offset to `to`. When `to` lies left of `from`, it
    /// mirrors the result to 360 minus that angle, giving a 0–360 range.
    /// </summary>
    float GetAngle(Vector3 from, Vector3 to)
    {
        var relative = to - from;
        if (to.x < from.x)
        {
            return 360 - Vector3.Angle(from, relative);
        }
        else
        {
            return Vector3.Angle(from, relative);
        }
    }

    private void OnEnable()
    {
        moveDir = Vector3.back;
    }

    public void OnReset()
    {
        
    }

    public void OnStart()
    {
 
    }
}
