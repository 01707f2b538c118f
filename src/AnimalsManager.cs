/*
 * Manages animal entities as a scene singleton. The first instance to wake registers itself. It
 * lazily builds an `EntityManager` from the serialized animal prefab, and raises the create and
 * destroy events around each spawn or crash.
 */
using UnityEngine;

public class AnimalsManager : MonoBehaviour
{
    private static AnimalsManager _instance;
    [SerializeField] Animals animals;
    EntityManager manager;
    internal static AnimalsManager Instance
    {
        get
        {
            return _instance;
        }
    }
    internal EntityManager Manager
    {
        get
        {
            if (manager == null)
            {
                // Built on first use, so the prefab field must be set before any create or
                // destroy-all call.
                manager = new EntityManager(animals);
            }
            return manager;
        }
    }

    internal GameEvent OnDestroyAnimal;
    internal GameEvent OnCreatAnimal;
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    internal Animals Creat(Vector3 position, Vector3 angles)
    {
        // OnCreatAnimal is raised only after the entity exists. The cast assumes the manager returns
        // an Animals.
        var animal = Manager.Creat(transform, position, angles);
        if (OnCreatAnimal != null) OnCreatAnimal();
        return (Animals)animal;
    }
    void Destory(Animals entity)
    {
        // The destroy event fires before `Crash` runs, so listeners still see the animal in place.
        if (OnDestroyAnimal != null) OnDestroyAnimal();
        entity.Crash();
    }

    /// <summary>
    /// 销毁所有
    /// </summary>
    internal void DestoryAll()
    {
        Manager.DestoryAll();
    }

    public Vector3 GetSize()
    {
        // Measures the first MeshRenderer found under the prefab, in world-space bounds.
        return animals.GetComponentInChildren<MeshRenderer>().bounds.size;
    }
}
