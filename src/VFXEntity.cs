/*
 * Timed effect entity. `Init` arms a countdown from `lifeTime` and shows every fracture and
 * particle object. When the countdown ends, `Update` tears down one object per frame, then
 * destroys the entity.
 */
using UnityEngine;

internal class VFXEntity : AEntity
{
    float time = 0;
    public float lifeTime = 1f;

    public FracturedObject[] fracturedObjects;
    public ParticleSystem[] particleSystems;
    bool recycling = false;
    int index;
    internal override void Init()
    {
        // A `lifeTime` of zero or less never starts the countdown, so the effect is never torn
        // down.
        time = lifeTime;
        recycling = false;
        foreach (var item in fracturedObjects)
        {
            item.gameObject.SetActive(true);
        }
        foreach (var item in particleSystems)
        {
            item.gameObject.SetActive(true);
        }
    }

    private void Update()
    {
        if (time > 0)
        {
            time -= Time.deltaTime;
            if (time <= 0)
            {
                recycling = true;
                index = 0;
            }
        }

        if (recycling)
        {
            // Fractures are handled first, with their chunks reset and then hidden, and particles
            // after them. With 2 fractures and 3 particle systems, teardown takes 5 frames and
            // `DestroyEntity` runs on the sixth.
            if (index < fracturedObjects.Length + particleSystems.Length)
            {
                if (index < fracturedObjects.Length)
                {
                    fracturedObjects[index].ResetChunks();
                    fracturedObjects[index].gameObject.SetActive(false);
                }
                else if (index - fracturedObjects.Length < particleSystems.Length)
                {
                    particleSystems[index - fracturedObjects.Length].gameObject.SetActive(false);
                }
                index += 1;
            }
            else
            {
                recycling = false;
                DestroyEntity();
            }
        }
    }

    internal override void OnDestroyed()
    {

    }
}
