using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: builds the scene, runs the frame loop at 50 frames a second and holds a finger on
/// the screen: it presses at the centre and holds DX, DY pixels from there.
/// Usage: dotnet run --project play -- SECONDS DX DY
/// </summary>
internal static class Program
{
    const int FramesPerSecond = 50;

    static void Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 10;
        float dx = args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 0;
        float dy = args.Length > 2 ? float.Parse(args[2], CultureInfo.InvariantCulture) : 0;
        Scene.Build();
        Vector3 centre = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        string tip = Scene.KillTip.text;
        for (int frame = 1; frame <= seconds * FramesPerSecond; frame++)
        {
            Input.SetMouse(true, frame == 1 ? centre : centre + new Vector3(dx, dy, 0));
            Engine.Frame(1f / FramesPerSecond);
            if (frame == 1)
            {
                GameMain.Instance.gameOver += () => Console.WriteLine("game over");
            }
            if (Scene.KillTip.text != tip)
            {
                tip = Scene.KillTip.text;
                Console.WriteLine("kill tip: " + tip);
            }
            if (frame % FramesPerSecond == 0)
            {
                Report(frame / FramesPerSecond);
            }
        }
    }

    static void Report(int second)
    {
        Ball player = GameMain.Instance.Player;
        string state = player == null ? "swallowed" : string.Format(CultureInfo.InvariantCulture,
            "at {0} score {1} level {2} radius {3:F1} followers {4}", player.transform.position, player.Score, player.Level,
            player.currentRadius, player.GetComponent<FollowerTarget>().GetFollowerCount());
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0,3}s player {1} | rivals alive {2} | camera {3}",
            second, state, GameMain.Instance.enemys.Count, CameraMove.Instance.transform.position));
    }
}
