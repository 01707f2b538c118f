using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The model skins (the carousel's children) and chassis colours: dresses balls in them, and opens
/// the carousel at the saved model, where a drag that ends on an unlocked model makes it the saved
/// one.
/// </summary>
internal class ModelSkinManager : MonoBehaviour
{
    static ModelSkinManager instance;
    internal static ModelSkinManager Instance => instance;

    [SerializeField]
    CenterOnChild carousel;
    [SerializeField]
    List<ModelSkin> models = new List<ModelSkin>();
    [SerializeField]
    List<Color> chassisColors = new List<Color>();

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    internal void Init()
    {
        carousel.onDragEnd = OnDragEnd;
        carousel.JumpToIndex(GameSave.Instance.ModelId);
    }

    void OnDragEnd(int index)
    {
        if (GameSave.Instance.ModelUnlock[index])
        {
            GameSave.Instance.ModelId = index;
        }
    }

    internal void ChangeModel(int id, MeshFilter mf, MeshRenderer mr)
    {
        mf.sharedMesh = models[id].MF.sharedMesh;
        mr.sharedMaterial = models[id].MR.sharedMaterial;
    }

    internal void ChangeChassis(int id, SpriteRenderer chassis, SpriteRenderer arrow)
    {
        chassis.color = chassisColors[id];
        arrow.color = chassisColors[id];
    }

    /// <summary>
    /// The player wears the saved model, a rival any.
    /// </summary>
    internal int GetModelId(bool isPlayer)
    {
        return isPlayer ? GameSave.Instance.ModelId : Random.Range(0, models.Count);
    }

    internal int GetChassisId()
    {
        return Random.Range(0, chassisColors.Count);
    }

    internal int GetModelCount()
    {
        return models.Count;
    }
}
