using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Writes each ball's name on its title: the player's saved name, a rival a name that no other
/// ball of the round has.
/// </summary>
internal class NameManager
{
    static readonly string[] names =
    {
        "Ace", "Blaze", "Comet", "Dusk", "Echo", "Flint", "Gale", "Haze", "Iris", "Jade",
        "Kite", "Lynx", "Mist", "Nova", "Onyx", "Pike", "Quill", "Rook", "Sage", "Tide",
        "Umber", "Vale", "Wren", "Xeno", "Yara", "Zest",
    };
    static NameManager instance;
    internal static NameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new NameManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// The names given this round.
    /// </summary>
    internal List<string> NameList = new List<string>();

    internal void AddNameTitle(Ball ball)
    {
        string title = GameSave.Instance.SaveName;
        if (ball != GameMain.Instance.Player)
        {
            List<string> unused = new List<string>(names);
            unused.RemoveAll(NameList.Contains);
            title = unused[Random.Range(0, unused.Count)];
        }
        NameList.Add(title);
        ball.GetComponentInChildren<Text>(true).text = title;
    }
}
