using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A hole: its level rises with its score and its radius with its level. Each frame it takes the
/// free animals within its radius as followers and swallows the balls more than one level below it
/// within its radius.
/// </summary>
[RequireComponent(typeof(BallMovement))]
[RequireComponent(typeof(FollowerTarget))]
internal class Ball : AEntity
{
    [SerializeField]
    Transform root;
    [SerializeField]
    MeshFilter mf;
    [SerializeField]
    MeshRenderer mr;
    [SerializeField]
    SpriteRenderer chassis;
    [SerializeField]
    SpriteRenderer arrow;
    [SerializeField]
    Skull skull;

    bool alive;
    float score;
    int killCount;
    int lastLevel;
    internal float currentRadius;
    internal int BodyModelId;
    internal GameEvent<Ball> OnDeath;
    internal GameEvent<int> KillEnemy;

    public Transform Root => root;
    public MeshFilter MF => mf;
    public MeshRenderer MR => mr;
    public SpriteRenderer Chassis => chassis;
    public SpriteRenderer Arrow => arrow;
    public bool Alive => alive;
    public BallMovement Movement => GetComponent<BallMovement>();
    FollowerTarget Followers => GetComponent<FollowerTarget>();

    public float Score { get => score; set => score = value; }

    public int Level => UpLevelManager.Instance.GetLevel(score);

    internal override void Init()
    {
        alive = true;
        Movement.InitMovement();
        lastLevel = Level;
        if (skull != null)
        {
            skull.InitSize();
        }
        UpdateRadius(lastLevel);
    }

    void UpdateRadius(int level)
    {
        currentRadius = level * ApplicationMain.Instance.RadiusGradeScale;
        transform.GetChild(0).localScale = Vector3.one * currentRadius;
    }

    private void Update()
    {
        if (!alive)
        {
            return;
        }
        int level = Level;
        if (level != lastLevel)
        {
            lastLevel = level;
            if (skull != null)
            {
                skull.ChangeSize(level);
            }
        }
        UpdateRadius(level);
        // Root faces the way the ball moves; its pets turn with it.
        Vector3 velocity = Movement.Velocity;
        velocity.y = 0;
        if (velocity.magnitude > 0.1f)
        {
            root.rotation = Quaternion.LookRotation(velocity, Vector3.up);
        }

        List<Animals> animals = GameMain.Instance.sceneManager.followerList;
        for (int i = 0; i < animals.Count; i++)
        {
            if (!animals[i].IsEnabled && InReach(animals[i].transform))
            {
                AddFollower(animals[i]);
            }
        }
        foreach (Ball item in GameMain.Instance.allBall.ToArray())
        {
            if (item != this && item.alive && level - item.Level > 1 && InReach(item.transform))
            {
                Swallow(item);
            }
        }
    }

    /// <summary>
    /// Within the radius on the ground plane.
    /// </summary>
    bool InReach(Transform other)
    {
        Vector3 offset = other.position - transform.position;
        offset.y = 0;
        return offset.magnitude <= currentRadius;
    }

    internal void AddFollower(Animals animals)
    {
        Vector3 pos = Followers.GetTarget();
        Followers.AddFollower(animals, pos);
        animals.SetLeader(this, pos);
        score += 1;
    }

    internal void RecoveryNeutral(Animals animals)
    {
        Followers.RemoveTarget(animals);
    }

    void Swallow(Ball ball)
    {
        score += ball.score;
        ball.Die();
        killCount++;
        if (KillEnemy != null)
        {
            KillEnemy(killCount);
        }
    }

    void Die()
    {
        alive = false;
        foreach (Animals item in new List<Animals>(Followers.FollowerDic.Keys))
        {
            GameMain.Instance.sceneManager.followerList.Remove(item);
            item.Drown();
        }
        if (OnDeath != null)
        {
            OnDeath(this);
        }
        DestroyEntity();
    }

    internal override void OnDestroyed()
    {
        alive = false;
        score = 0;
        killCount = 0;
        Followers.Clear();
    }
}
