using UnityEngine;
using Xunit;

// The engine stand-in keeps its state in statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program as play does: a fresh scene whose first frame sets ApplicationMain going.
/// </summary>
internal static class Run
{
    internal const float Step = 0.02f;

    internal static void Start(PlayModel mode = PlayModel.Classic)
    {
        Engine.UnloadScene();
        Input.SetMouse(false, Vector3.zero);
        Random.InitState(7);
        GameSave.Instance.GameModel = mode;
        Scene.Build();
        Frames(1);
    }

    internal static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame(Step);
        }
    }

    internal static Vector3 Flat(Vector3 v)
    {
        return new Vector3(v.x, 0, v.z);
    }

    /// <summary>
    /// Puts every rival far apart and out of everyone's sight but the ones a test places.
    /// </summary>
    internal static void Scatter()
    {
        GameMain.Instance.sceneManager.followerList.Clear();
        for (int i = 0; i < GameMain.Instance.enemys.Count; i++)
        {
            GameMain.Instance.enemys[i].transform.position = new Vector3(1000 + i * 200, 200, 1000);
        }
    }
}
