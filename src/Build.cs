/*
 * A destructible building piece. `Awake` records its own start pose and that of each direct child.
 * `ResetPosition` restores those poses, stops the rigidbody and marks the piece alive. `Update`
 * turns a standing piece into a ruin once it tips too far, and `Alive` carries that state into the
 * physics layers.
 */
using UnityEngine;

internal class Build : ABuild, System.IComparable<Build>
{
    public int CompareTo(Build other)
    {
        // Ordinal name comparison gives a culture-independent order, which `SceneCellPart` relies
        // on when it sorts its builds.
        return string.CompareOrdinal(name, other.name);
    }

    Vector3 startLocalPosition;
    Quaternion startLocalRotation;

    bool alive;

    Vector3[] childPositions;
    Quaternion[] childRotation;
    int childCount;
    #region 功能方法

    [ContextMenu("Setup")]
    public void Setup()
    {
        ResetPosition();
    }
    public bool Alive
    {
        get
        {
            return alive;
        }

        set
        {
            alive = value;
            if (alive)
            {
                gameObject.layer = LayerMask.NameToLayer("Build");
                // Passing true includes inactive children, so hidden colliders switch layer too
                // and match when they are shown again.
                foreach (var item in GetComponentsInChildren<Collider>(true))
                {
                    item.gameObject.layer = LayerMask.NameToLayer("Build");
                }
            }
            else
            {
                gameObject.layer = LayerMask.NameToLayer("Ruins");
                foreach (var item in GetComponentsInChildren<Collider>(true))
                {
                    item.gameObject.layer = LayerMask.NameToLayer("Ruins");
                }
            }
        }
    }

    internal override void Init()
    {
        used = false;
        // `Init` restores only this object's pose. Child poses are restored only by
        // `ResetPosition`.
        transform.localPosition = startLocalPosition;
        transform.localRotation = startLocalRotation;
        if (!Rigidbody)
        {
            gameObject.AddComponent<Rigidbody>();
        }
        Rigidbody.velocity = Vector3.zero;
        Rigidbody.angularVelocity = Vector3.zero;
        // Sleeping after zeroing the velocities keeps the reset piece still until something
        // touches it.
        Rigidbody.Sleep();
    }
    internal void SetCollider(bool change)
    {
        Alive = change;
    }
    private void Awake()
    {
        // Only direct children are recorded, in sibling order, and `ResetPosition` restores them
        // by the same index.
        childCount = transform.childCount;
        childPositions = new Vector3[childCount];
        childRotation = new Quaternion[childCount];
        for (int i = 0; i < childCount; i++)
        {
            childPositions[i] = transform.GetChild(i).localPosition;
            childRotation[i] = transform.GetChild(i).localRotation;
        }
        startLocalPosition = transform.localPosition;
        startLocalRotation = transform.localRotation;
        if (Rigidbody)
        {
        }
    }
    internal void ResetPosition()
    {
        Rigidbody.Sleep();
        transform.localPosition = startLocalPosition;
        transform.localRotation = startLocalRotation;
        for (int i = 0; i < childCount; i++)
        {
            transform.GetChild(i).localPosition = childPositions[i];
            transform.GetChild(i).localRotation = childRotation[i];
        }
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        Alive = true;
    }
    private void Update()
    {
        if (!Alive)
        {
            return;
        }

        // While the local up stays within 80 degrees of world up the piece stays alive; at 85
        // degrees it becomes a ruin. Once dead, the early return leaves it ruined until
        // `ResetPosition` or `SetCollider(true)`.
        if (Mathf.Abs(Vector3.Angle(Vector3.up, transform.up)) < 80)
        {
            return;
        }
        Alive = false;
    }


    #endregion

    internal override void OnDestroyed()
    {

    }
}
