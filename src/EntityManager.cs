using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pool of one prefab: Creat reuses a destroyed entity or instantiates the prefab.
/// </summary>
internal class EntityManager
{
    readonly AEntity prefab;
    readonly List<AEntity> alive = new List<AEntity>();
    readonly Stack<AEntity> destroyed = new Stack<AEntity>();

    internal EntityManager(AEntity prefab)
    {
        this.prefab = prefab;
    }

    internal AEntity Creat(Transform parent, Vector3 position, Vector3 angles)
    {
        AEntity entity = null;
        // Entities that a change of scene destroyed are skipped.
        while (entity == null && destroyed.Count > 0)
        {
            entity = destroyed.Pop();
        }
        if (entity == null)
        {
            entity = Object.Instantiate(prefab, parent);
            entity.Manager = this;
        }
        entity.transform.position = position;
        entity.transform.eulerAngles = angles;
        alive.Add(entity);
        entity.gameObject.SetActive(true);
        entity.Init();
        return entity;
    }

    /// <summary>
    /// OnDestroyed, then inactive until Creat takes it again.
    /// </summary>
    internal void Recycle(AEntity entity)
    {
        if (!alive.Remove(entity))
        {
            return;
        }
        entity.OnDestroyed();
        entity.gameObject.SetActive(false);
        destroyed.Push(entity);
    }

    internal void DestoryAll()
    {
        foreach (var item in alive.ToArray())
        {
            item.DestroyEntity();
        }
    }
}
