using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The round's city: NewScene hands back the last round's balls, animals and cell and puts up the
/// city cell; StartScene puts a free animal on each of its spawn points.
/// </summary>
internal class SceneManager : MonoBehaviour
{
    [SerializeField]
    SceneCellPart cell;
    EntityManager cells;
    SceneCellPart current;
    public List<Animals> followerList = new List<Animals>();

    internal void NewScene(bool clear)
    {
        if (cells == null)
        {
            cells = new EntityManager(cell);
        }
        if (clear)
        {
            PlayerManager.Instance.DestoryAll();
            EnemyManager.Instance.DestoryAll();
            AnimalsManager.Instance.DestoryAll();
            cells.DestoryAll();
            followerList.Clear();
        }
        current = (SceneCellPart)cells.Creat(transform, transform.position, Vector3.zero);
    }

    internal void StartScene()
    {
        foreach (var item in current.BornPoint)
        {
            followerList.Add(AnimalsManager.Instance.Creat(item.transform.position, Vector3.zero));
        }
    }
}
