using UnityEngine;

/// <summary>
/// Steers a rival by Analyzed's ranking: toward the first point when it is to be chased, away from
/// it when it is to be fled.
/// </summary>
internal class AIController : MonoBehaviour, IController
{
    [SerializeField]
    float watchDistance = 60f;
    bool enable;
    Vector3 moveDir = Vector3.zero;

    public bool Enable { get => enable; set => enable = value; }

    private void FixedUpdate()
    {
        moveDir = Vector3.zero;
        if (!enable)
        {
            return;
        }
        var points = Analyzed.Instance().Watched(GetComponent<Ball>(), watchDistance);
        if (points.Count > 0)
        {
            Vector3 dir = points[0].Target.transform.position - transform.position;
            dir.y = 0;
            moveDir = points[0].State == AnalyzePoint.AnalyzedState.runAway ? -dir.normalized : dir.normalized;
        }
    }

    public float GetMoveHorizontal()
    {
        return moveDir.x;
    }

    public float GetMoveThrottle()
    {
        return moveDir.z;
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
        enable = true;
    }
}
