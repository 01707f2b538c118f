using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A marker for each rival, kept beside the player and pointing from it at the rival while the
/// rival lives.
/// </summary>
internal class MonsterIndicator : MonoBehaviour
{
    static MonsterIndicator instance;
    internal static MonsterIndicator Instance => instance;

    [SerializeField]
    Transform marker;
    [SerializeField]
    float offset = 5f;
    Transform player;
    readonly List<Ball> targets = new List<Ball>();
    readonly List<Transform> markers = new List<Transform>();

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// Drops the last round's markers; they appear when the player is in play.
    /// </summary>
    internal bool OnStartPlayer(Transform player)
    {
        this.player = player;
        targets.Clear();
        foreach (var item in markers)
        {
            item.gameObject.SetActive(false);
        }
        return player.gameObject.activeInHierarchy;
    }

    internal void OnScreen(bool appear, Ball enemy)
    {
        if (markers.Count == targets.Count)
        {
            markers.Add(Instantiate(marker, transform));
        }
        markers[targets.Count].gameObject.SetActive(appear);
        targets.Add(enemy);
    }

    private void LateUpdate()
    {
        for (int i = 0; i < targets.Count; i++)
        {
            if (!targets[i].Alive || !player.gameObject.activeInHierarchy)
            {
                markers[i].gameObject.SetActive(false);
                continue;
            }
            Vector3 dir = targets[i].transform.position - player.position;
            dir.y = 0;
            markers[i].position = player.position + dir.normalized * offset;
            markers[i].rotation = Quaternion.LookRotation(dir, Vector3.up);
        }
    }
}
