using UnityEngine;

/// <summary>
/// The start: loads the saved game, hands GameSave the level table and runs a round, which ends
/// when the player is swallowed.
/// </summary>
internal class ApplicationMain : MonoBehaviour
{
    static ApplicationMain instance;
    internal static ApplicationMain Instance => instance;

    /// <summary>
    /// A hole's radius for each level.
    /// </summary>
    public float RadiusGradeScale = 2f;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    private void Start()
    {
        SaveDataManager.Instance.Load(GameSave.Instance);
        GameSave.Instance.levelConfigs = LevelTable.Configs;
        GameMain.Instance.gameOver = GameMain.Instance.GameEnd;
        GameMain.Instance.NewGame();
        GameMain.Instance.StartGame();
        GameMain.Instance.GameStart();
    }
}
