/*
 * A scene segment entity. `Awake` collects its spawn-point renderers. `Init` resets the score,
 * gathers every Build beneath it, sorts them by name and resets, revives and activates each one.
 * `Setup` restores every build's recorded pose from the editor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

internal class SceneCellPart : AEntity
{
    [SerializeField]
    float allScore = 0;
    [SerializeField]
    List<Build> builds = new List<Build>();
    [SerializeField]
    List<MeshRenderer> bornPoint = new List<MeshRenderer>();
    public float AllScore
    {
        get
        {
            return allScore;
        }
    }

    internal List<Build> Builds
    {
        get
        {
            return builds;
        }
    }

    public List<MeshRenderer> BornPoint
    {
        get
        {
            return bornPoint;
        }
    }

    #region 生成外壳

    [ContextMenu("Setup")]
    public void Setup()
    {
        foreach (var item in GetComponentsInChildren<Build>(true))
        {
            item.Setup();
        }
    }
    private void Awake()
    {
        bornPoint.Clear();
        // Requires a child named "bornPoint". `Clear` first keeps a repeated `Awake` from
        // duplicating the list.
        bornPoint.AddRange(transform.Find("bornPoint").GetComponentsInChildren<MeshRenderer>());
    }

    internal override void Init()
    {
        allScore = 0;
        builds.Clear();
        // Passing true includes builds that were deactivated, so they are revived and switched
        // back on below.
        builds.AddRange(GetComponentsInChildren<Build>(true));
        // Builds sort by name (Build's order).
        builds.Sort();
        foreach (var item in builds)
        {
            item.Init();
            item.SetCollider(true);
            item.gameObject.SetActive(true);
        }
    }
    #endregion

    internal void UpdatePosition()
    {

    }
    internal override void OnDestroyed()
    {

    }
}
