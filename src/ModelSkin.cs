/*
 * Holds serialized mesh filter and renderer references and exposes them read-only. Its `Init` and
 * `OnDestroyed` do nothing.
 */
using UnityEngine;

internal class ModelSkin : AEntity
{
    [SerializeField]
    MeshFilter mf;
    [SerializeField]
    MeshRenderer mr;

    public MeshFilter MF
    {
        get
        {
            return mf;
        }
    }

    public MeshRenderer MR
    {
        get
        {
            return mr;
        }
    }

    internal override void Init()
    {

    }

    internal override void OnDestroyed()
    {

    }
}
