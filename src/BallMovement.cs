using UnityEngine;

/// <summary>
/// Turns the controller's axes into the rigidbody's velocity on the body's local axes (horizontal
/// x, vertical y, throttle z, up to speed) and its turn from the rotate axes. No controller, no
/// push.
/// </summary>
internal class BallMovement : AMovement
{
    public float speed = 10f;
    [SerializeField]
    Vector3 velocityRate = Vector3.one;
    [SerializeField]
    Vector3 accelerate = Vector3.one * 40f;
    [SerializeField]
    Vector3 decelerate = Vector3.one * 40f;
    /// <summary>
    /// Degrees a second at a full rotate axis.
    /// </summary>
    [SerializeField]
    Vector3 turnSpeed = Vector3.one * 180f;

    internal override Vector3 TurnOrder
    {
        get
        {
            return Controller == null ? Vector3.zero : new Vector3(Controller.GetRotateX(), Controller.GetRotateY(), Controller.GetRotateZ());
        }
    }
    internal override Vector3 MoveOrder
    {
        get
        {
            return Controller == null ? Vector3.zero : new Vector3(Controller.GetMoveHorizontal(), Controller.GetMoveVertical(), Controller.GetMoveThrottle());
        }
    }
    public override Vector3 MaxLocalVelocity => Vector3.Scale(velocityRate, Vector3.one * speed);
    protected override Vector3 VelocityRate => velocityRate;
    protected override Vector3 Accelerate => accelerate;
    protected override Vector3 Decelerate => decelerate;

    /// <summary>
    /// From the local velocity to the one the controller asks for.
    /// </summary>
    internal override Vector3 GetAllLocalVelocityChange()
    {
        return Vector3.Scale(MoveOrder, MaxLocalVelocity) - LocalVelocity;
    }

    internal override Vector3 GetTurnAccelerate()
    {
        return Vector3.Scale(TurnOrder, turnSpeed);
    }

    internal override void UpdateVelocity(float deltaTime)
    {
        Vector3 local = LocalVelocity;
        Vector3 target = local + GetAllLocalVelocityChange();
        // Speeding up on an axis eases by Accelerate, slowing down by Decelerate.
        local.x = Mathf.MoveTowards(local.x, target.x, (Mathf.Abs(target.x) > Mathf.Abs(local.x) ? Accelerate.x : Decelerate.x) * deltaTime);
        local.y = Mathf.MoveTowards(local.y, target.y, (Mathf.Abs(target.y) > Mathf.Abs(local.y) ? Accelerate.y : Decelerate.y) * deltaTime);
        local.z = Mathf.MoveTowards(local.z, target.z, (Mathf.Abs(target.z) > Mathf.Abs(local.z) ? Accelerate.z : Decelerate.z) * deltaTime);
        Rigidbody.velocity = transform.right * local.x + transform.up * local.y + transform.forward * local.z;
    }

    internal override void UpdateTurn(float deltaTime)
    {
        Vector3 turn = GetTurnAccelerate() * Mathf.Deg2Rad;
        Rigidbody.angularVelocity = transform.right * turn.x + transform.up * turn.y + transform.forward * turn.z;
    }

    internal override void Init()
    {
    }
}
