using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The round's screen: the kill tip shows the player's kill count.
/// </summary>
internal class UI_GamePlay : MonoBehaviour
{
    internal static UI_GamePlay instance;

    [SerializeField]
    Text killTip;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    internal void Killtip(int killCount)
    {
        killTip.text = "KILL x" + killCount;
        killTip.gameObject.SetActive(true);
    }
}
