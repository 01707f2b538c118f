using UnityEngine;

/// <summary>
/// Pools of ball prefabs, one for each id, shared by PlayerManager and EnemyManager.
/// </summary>
internal abstract class BallManager : MonoBehaviour
{
    [SerializeField]
    Ball[] balls;
    EntityManager[] managers;

    internal Ball Creat(int id, Vector3 position, Vector3 angles)
    {
        if (managers == null)
        {
            managers = new EntityManager[balls.Length];
        }
        if (managers[id] == null)
        {
            managers[id] = new EntityManager(balls[id]);
        }
        return (Ball)managers[id].Creat(transform, position, angles);
    }

    internal void DestoryAll()
    {
        if (managers == null)
        {
            return;
        }
        foreach (var item in managers)
        {
            if (item != null)
            {
                item.DestoryAll();
            }
        }
    }
}
