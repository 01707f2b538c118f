/*
 * Checks how a round is set up and restarted. Run.Start rebuilds the scene and runs one frame; the
 * tests then call GameMain's NewGame, StartGame and GameStart in that order. They check the
 * player, the rivals, their names, markers and controllers. After StartGame the rivals stand
 * frozen; after GameStart they run their AI and the player steers with the joystick.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundTests
{
    [Fact]
    public void NewGame_sets_up_the_player_with_its_save_name_follower_and_camera()
    {
        // This is set before Run.Start so the new player takes mesh Model2 from the save.
        GameSave.Instance.ModelId = 2;
        Run.Start();
        Ball player = GameMain.Instance.Player;
        Assert.Equal(new Vector3(150, 200, 150), player.transform.position);
        Assert.Equal("Model2", player.MF.sharedMesh.name);
        Assert.Equal(GameSave.Instance.SaveName, player.GetComponentInChildren<Text>(true).text);
        Assert.Equal(1, player.GetComponent<FollowerTarget>().GetFollowerCount());
        Transform camera = CameraMove.Instance.transform;
        // The camera must look straight at the player, within one degree.
        Assert.True(Vector3.Angle(camera.forward, player.transform.position - camera.position) < 1);
    }

    [Fact]
    public void StartGame_in_Classic_puts_frozen_rivals_on_the_ring_and_GameStart_lets_them_go()
    {
        Run.Start();
        GameMain main = GameMain.Instance;
        // NewGame and then StartGame build a fresh round on top of the one Run.Start made. The
        // counts below see only this round: six rivals plus the player.
        main.NewGame();
        main.StartGame();
        Assert.Equal(6, main.enemys.Count);
        Assert.Equal(7, main.allBall.Count);
        foreach (Ball rival in main.enemys)
        {
            // Each rival stands 40 flat units from the player, compared after rounding to one
            // decimal.
            Assert.Equal(40, Run.Flat(rival.transform.position - main.Player.transform.position).magnitude, 1);
            Assert.Equal(1, rival.Level);
            Assert.False(rival.Movement.enabled);
            Assert.Equal(1, rival.GetComponent<FollowerTarget>().GetFollowerCount());
            Assert.NotNull(rival.MF.sharedMesh);
        }
        // Seven distinct label texts mean no two balls share a name.
        Assert.Equal(7, main.allBall.Select(b => b.GetComponentInChildren<Text>(true).text).Distinct().Count());
        // There is one marker per rival, counted by its clone name.
        Assert.Equal(6, MonsterIndicator.Instance.GetComponentsInChildren<SpriteRenderer>().Count(s => s.name == "Marker(Clone)"));

        main.GameStart();
        Assert.All(main.enemys, r => Assert.True(r.Movement.enabled && ((AIController)r.Movement.Controller).Enable));
        Assert.Same(Joystick.Instance, main.Player.Movement.Controller);
    }

    [Fact]
    public void StartGame_in_Solo_has_no_rivals()
    {
        Run.Start(PlayModel.Solo);
        Assert.Empty(GameMain.Instance.enemys);
        Assert.Single(GameMain.Instance.allBall);
    }

    [Fact]
    public void A_second_NewGame_lists_only_the_new_rounds_balls()
    {
        Run.Start();
        GameMain main = GameMain.Instance;
        // At score 15 the player swallows the rival moved onto it, so a kill happens in the old
        // round before NewGame.
        main.Player.Score = 15;
        main.enemys[0].transform.position = main.Player.transform.position;
        Run.Frames(1);
        main.NewGame();
        main.StartGame();
        Assert.Equal(6, main.enemys.Count);
        // Distinct catches a ball listed twice. All seven must be alive, so no swallowed ball
        // carries over into the new round.
        Assert.Equal(7, main.allBall.Distinct().Count());
        Assert.All(main.allBall, b => Assert.True(b.Alive));
    }
}
