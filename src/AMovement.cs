/*
 * Rigidbody-driven mover whose subclasses supply turn and move orders, speed limits and
 * acceleration rates, and implement the per-step update methods. Each physics step, unless
 * TimeScale.HangUp is set, FixedUpdate runs UpdateTurn and then UpdateVelocity with the frame
 * delta. Setting Controller stores the new controller and calls its OnStart only when it is not
 * null, so assigning null detaches input without a callback. InitMovement zeroes linear and
 * angular velocity before handing off to the subclass Init.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(Rigidbody))]
public abstract class AMovement : MonoBehaviour
{
    private IController controller;
    protected Rigidbody mRigidbody;

    internal abstract Vector3 TurnOrder { get; }
    internal abstract Vector3 MoveOrder { get; }
    public abstract Vector3 MaxLocalVelocity { get; }
    protected abstract Vector3 VelocityRate { get; }
    protected abstract Vector3 Accelerate { get; }
    protected abstract Vector3 Decelerate { get; }



    [SerializeField]
    internal IController Controller
    {
        get
        {
            return controller;
        }

        set
        {
            controller = value;
            if (controller != null)
            {
                controller.OnStart();
            }
        }
    }

    /// <summary>
    /// Lazily caches the Rigidbody; RequireComponent ensures one exists, so the lookup normally
    /// runs once per instance and again only if the cached reference compares equal to null.
    /// </summary>
    internal Rigidbody Rigidbody
    {
        get
        {
            if (mRigidbody == null)
            {
                mRigidbody = GetComponent<Rigidbody>();
            }
            return mRigidbody;
        }
    }

    /// <summary>
    /// 刚体线速度
    /// </summary>
    public virtual Vector3 Velocity
    {
        get
        {
            return Rigidbody.velocity;
        }
    }

    /// <summary>
    /// 刚体角速度
    /// </summary>
    public virtual Vector3 TurnVelocity
    {
        get
        {
            return Rigidbody.angularVelocity;
        }
    }

    /// <summary>
    /// 实际移动的车子的相对移动速度(G值)
    /// </summary>
    public virtual Vector3 LocalVelocity
    {
        get
        {
            // Projects world velocity onto the object's right, up and forward axes; e.g. world
            // velocity (0,0,5) on an object facing +X, whose right axis is (0,0,-1), gives
            // (-5,0,0).
            return new Vector3(Vector3.Dot(Velocity, this.transform.right), Vector3.Dot(Velocity, this.transform.up), Vector3.Dot(Velocity, this.transform.forward));
        }
    }
    [Serializable]
    public class Direction
    {
        public float zUp = 10;
        public float zDown = 10;
        public float xDown;
        public float xUp;
        public float yUp;
        public float yDown;

        /// <summary>
        /// Arguments run x, y, z with Up before Down for each axis, unlike the field declaration
        /// order.
        /// </summary>
        public Direction(float xUp,float xDown,float yUp,float yDown,float zUp,float zDown)
        {
            this.zUp = zUp;
            this.zDown = zDown;
            this.xDown = xDown;
            this.xUp = xUp;
            this.yUp = yUp;
            this.yDown = yDown;
        }
        /// <summary>
        /// Reads xUp, xDown, yUp, yDown, zUp, zDown in that order, matching the other constructor;
        /// the array needs at least six entries or indexing throws.
        /// </summary>
        public Direction(float[] points)
        {
            xUp = points[0];
            xDown = points[1];
            yUp = points[2];
            yDown = points[3];
            zUp = points[4];
            zDown = points[5];
        }
    }
    internal abstract Vector3 GetAllLocalVelocityChange();
    internal abstract Vector3 GetTurnAccelerate();
    internal abstract void UpdateVelocity(float deltaTime);
    internal abstract void UpdateTurn(float deltaTime);
    internal abstract void Init();

   
    internal void InitMovement()
    {
        // Clears leftover motion so a reused object starts at rest before the subclass initializes
        // its own state.
        Rigidbody.velocity = Vector3.zero;
        Rigidbody.angularVelocity = Vector3.zero;
        Init();
    }
    protected virtual void FixedUpdate()
    {
        if (!TimeScale.HangUp)
        {
            // Turn is updated before velocity each step; inside FixedUpdate, Time.deltaTime
            // returns the fixed step length.
            UpdateTurn(Time.deltaTime);
            UpdateVelocity(Time.deltaTime);
        }
    }
}
