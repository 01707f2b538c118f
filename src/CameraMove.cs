/*
 * Singleton follow camera that chases a target Ball and fades a white flash sprite. The camera
 * sits behind the target, pitched down by an angle, and both distance and pitch blend toward their
 * maxima as the target's radius grows. SetTarget and Reset snap it to the base offset and restart
 * a one-second flash that LateUpdate fades out.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
public class CameraMove : MonoBehaviour
{
    private static CameraMove _instance;
    public SpriteRenderer flash;
    public static CameraMove Instance
    {
        get { return _instance; }
    }
    //跟随目标
    private Ball Target;

    [SerializeField] Camera camera;
    public float distance = 10f; //相机距离
    public float distanceMax = 200f;
    public float angle = 60f;//鸟瞰角度
    public float angleMax = 90f; //鸟瞰角度
    public float curvedWorld = -5f; //视角扭曲
    public float curvedWorldMax = -15f;
    public float fov = 80f;//视场角
    public float fovMax = 120f;
    public float rated = 200f;
    private float flashTime;
    void Awake()
    {
        _instance = this;
    }

    internal void SetTarget(Ball target)
    {
        Target = target;
        Reset();
    }

    public void Reset()
    {
        if (Target != null)
        {
            Vector3 pos = Target.transform.position + Quaternion.Euler(angle, 0, 0) * Vector3.back * distance;
            transform.position = pos;
        }

        flashTime = 1f;
    }

    void LateUpdate()
    {
        if (Target != null)
        {
            // Ratio is radius over rated, shaped by GameDefine.HoleGrowRate; e.g. radius 100,
            // rated 200 and exponent 1 give 0.5, so distance 105 and pitch 75 from the defaults,
            // and Lerp clamps ratios above 1 to the maxima.
            float ratio = Target.currentRadius / rated;
            ratio = Mathf.Pow(ratio, GameDefine.HoleGrowRate);
            float realDistance = Mathf.Lerp(distance, distanceMax, ratio);
            float realAngle = Mathf.Lerp(angle, angleMax, ratio);
            Vector3 target = Target.transform.position + Quaternion.Euler(realAngle, 0, 0) * Vector3.back * realDistance;
            float speed = Target.Movement.speed * Time.deltaTime;
            // Step size is the target's speed per frame, so the camera closes the gap no faster
            // than the target itself moves.
            transform.position = Vector3.MoveTowards(transform.position, target, speed);
            transform.LookAt(Target.transform);
        }


        if (flashTime > 0)
        {
            flashTime -= Time.deltaTime;
            // Alpha equals the remaining flash time, fading from opaque white to clear over one
            // second.
            flash.color = Color.Lerp(new Color(1, 1, 1, 0), Color.white, flashTime / 1);
            if (flashTime <= 0)
                flash.color = new Color(1, 1, 1, 0);
        }

    }


}
