/*
 * Follower creature that trails a leader Ball. SetLeader stores the leader and a slot offset,
 * enables the BallMovement and hands it an AnimalsController, while OnDestroyed undoes all of
 * that. While enabled, each frame may start a small random hop of its body with DOTween, and
 * RecoveryNeutral ties its speed to the leader's speed plus half the distance between them. Each
 * physics step copies the leader root's Euler angles onto its own root, and Dir gives the flat
 * vector toward the leader position minus the slot offset.
 */
using DG.Tweening;
using UnityEngine;
class Animals : AEntity
{
    Sequence sequence;
    /// <summary>
    /// 激活状态
    /// </summary>
    bool isEnabled = false;
    public bool IsEnabled { get => isEnabled; set => isEnabled = value; }
    [SerializeField]
    Transform body;
    public Transform Body => body;
    [SerializeField]
    Transform root;
    BallMovement movement;
    public BallMovement Movement
    {
        get
        {
            if (movement == null)
            {
                movement = GetComponent<BallMovement>();
            }
            return movement;
        }
    }

    [SerializeField]
    MeshFilter mf;
    [SerializeField]
    MeshRenderer mr;
    [SerializeField]
    CapsuleCollider collider;
    public MeshFilter MF
    {
        get { return mf; }
    }
    public MeshRenderer MR
    {
        get { return mr; }
    }
    Ball leader;
    Vector3 targetPos;
    Vector3 dir = Vector3.zero;
    float distanceNeutral = 20;
    internal override void Init()
    {

    }
    internal void Crash()
    {
    }


   
    private void Update()
    {
        if (IsEnabled)
        {

            if (sequence == null || !sequence.IsPlaying())
            {
                // About one frame in a thousand starts a hop of random height up to 3 units,
                // lasting 0.7 seconds and landing the body back at its local origin.
                if (UnityEngine.Random.Range(0f, 1f) > 0.999)
                {
                    sequence = Body.DOLocalJump(Vector3.zero, 1f * UnityEngine.Random.Range(0f, 3f), 1, 0.7f);
                    sequence.SetAutoKill(true);
                    sequence.Play();
                }
            }
        }
        // Runs even while disabled, as long as a leader is still set.
        RecoveryNeutral();
    }

    private void TurnTo()
    {
        if (IsEnabled && leader != null)
            root.eulerAngles = leader.Root.eulerAngles;
    }
    private void FixedUpdate()
    {
        TurnTo();
    }
    internal override void OnDestroyed()
    {
        leader = null;
        targetPos = Vector3.zero;
        isEnabled = false;
        Movement.enabled = false;
        Movement.Controller = null;
    }
    public Ball Leader { get => leader; }


    public void SetLeader(Ball ball, Vector3 pos)
    {
        leader = ball;
        targetPos = pos;
        isEnabled = true;
        Movement.enabled = true;
        Movement.Controller = GetComponent<AnimalsController>();
    }

    public Vector3 Dir
    {
        get
        {
            if (IsEnabled && leader != null)
            {
                // Aim point is the leader's position minus the stored offset; e.g. leader at
                // (10,0,10), offset (1,1,2) and self at the origin give (9,-1,8), then (9,0,8)
                // once height is dropped.
                dir = (leader.transform.position - targetPos) - transform.position;
                dir.y = 0;
            }
            // When disabled or leaderless, returns the last computed value instead of recomputing.
            return dir;
        }
    }
    private void RecoveryNeutral()
    {
        if (leader != null)
        {
            float leaderdistance = Vector3.Distance(leader.transform.position, transform.position);
            // Speed grows with lag: leader speed 10 at a distance of 8 gives 14.
            Movement.speed = Leader.Movement.speed +(leaderdistance*0.5f);
            // Beyond 20 units the collider becomes a trigger, so a straggler passes through other
            // colliders instead of being blocked while it catches up.
            if (leaderdistance > distanceNeutral)
            {
                collider.isTrigger = true;
            }
            else
            {
                collider.isTrigger = false;
            }
        }
    }
    public  void Drown()
    {
        // Leader is tested with Unity's object truthiness, so a destroyed leader is skipped; a
        // living one is told to take back this follower before it is destroyed.
        if (leader && leader.Alive)
        {
            leader.RecoveryNeutral(this);
        }
        DestroyEntity();
    }
}
