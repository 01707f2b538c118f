using UnityEngine;

/// <summary>
/// Base of the pooled things: its EntityManager places and Inits it, and DestroyEntity hands it
/// back there.
/// </summary>
internal abstract class AEntity : MonoBehaviour
{
    internal EntityManager Manager;

    internal abstract void Init();
    internal abstract void OnDestroyed();

    internal void DestroyEntity()
    {
        Manager.Recycle(this);
    }
}
