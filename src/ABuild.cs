/*
 * Abstract base for building entities. It adds a `used` flag, a rigidbody lookup, a serialized
 * centre of mass and a mean of child box collider centres.
 */
using UnityEngine;
internal abstract class ABuild : AEntity
{
    #region 父类属性
    /// <summary>
    /// 已使用标记位,回收时判定是否这个建筑物上有规则物体
    /// </summary>
    public bool used;
    #endregion
    protected ABuild()
    {

    }

    #region 衍生属性
    /// <summary>
    /// 获取附着的刚体
    /// </summary>
    public Rigidbody Rigidbody
    {
        get
        {
            // Looks the component up again on every access and gives no cached reference, so
            // callers that use it several times pay for each lookup.
            return GetComponent<Rigidbody>();
        }
    }

    [SerializeField]
    Vector3 centerOfMass = Vector3.zero;

    Vector3 boxCenter;

    internal Vector3 CenterOfMass
    {
        get
        {
            return centerOfMass;
        }
    }
    /// <summary>
    /// 获取后续碰撞体中心
    /// </summary>
    public Vector3 BoxCenter
    {
        get
        {
            // Averages the local `center` of each active BoxCollider on this object and its
            // children, without any transform applied; for example, centres (0,1,0) and (0,3,0)
            // give (0,2,0).
            var boxes = GetComponentsInChildren<BoxCollider>();
            boxCenter = Vector3.zero;
            foreach (var item in boxes)
            {
                boxCenter += item.center;
            }
            boxCenter = boxCenter / boxes.Length;
            return boxCenter;
        }

    }
    #endregion
    #region 功能方法
    #endregion
}
