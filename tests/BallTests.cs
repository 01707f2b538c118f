/*
 * Checks ball play end to end. Each test rebuilds the scene with Run.Start, which sets seed 7 and
 * runs one frame. It then sets positions, scores or mouse input directly on live objects, advances
 * whole 0.02-second frames with Run.Frames, and inspects the result. Tests that place rivals by
 * hand call Run.Scatter first. Scatter clears the free-animal list and parks every rival far off,
 * so only the balls a test places can meet.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BallTests
{
    [Fact]
    public void A_drag_right_moves_the_player_right_and_shows_the_joystick()
    {
        Run.Start();
        Ball player = GameMain.Instance.Player;
        Vector3 start = player.transform.position;
        // This is the centre of the stub's default 1080 × 1920 screen. One frame presses here, and
        // the later frames hold the press 300 pixels to the right of it.
        Vector3 centre = new Vector3(540, 960, 0);
        Input.SetMouse(true, centre);
        Run.Frames(1);
        Input.SetMouse(true, centre + new Vector3(300, 0, 0));
        // Fifty frames are one second of dragging. A purely rightward drag should gain x while
        // leaving z within 1 unit.
        Run.Frames(50);
        Assert.True(Joystick.Instance.GetComponentInChildren<UnityEngine.UI.Image>() != null);
        Vector3 moved = player.transform.position - start;
        Assert.True(moved.x > 5 && Mathf.Abs(moved.z) < 1, moved.ToString());
    }

    [Fact]
    public void A_press_on_a_button_does_not_steer()
    {
        Run.Start();
        // This point lies 100 pixels in from the right and top edges of the default screen.
        // Pressing here must not bring up the joystick image.
        Input.SetMouse(true, new Vector3(540 + 440, 960 + 860, 0));
        Run.Frames(1);
        Assert.Null(Joystick.Instance.GetComponentInChildren<UnityEngine.UI.Image>());
    }

    [Fact]
    public void A_rival_chases_prey_and_flees_a_bigger_ball()
    {
        Run.Start();
        Run.Scatter();
        // The player is moved far away so it neither chases nor threatens the three rivals placed
        // next.
        GameMain.Instance.Player.transform.position = new Vector3(-1000, 200, -1000);
        List<Ball> rivals = GameMain.Instance.enemys;
        Ball hunter = rivals[0], prey = rivals[1], danger = rivals[2];
        // Only the hunter's score is raised. The prey keeps its starting score and sits 20 units
        // along +x, so after ten frames the hunter must have moved toward it.
        hunter.Score = 15;
        hunter.transform.position = new Vector3(0, 200, 0);
        prey.transform.position = new Vector3(20, 200, 0);
        Run.Frames(10);
        Assert.True(hunter.transform.position.x > 0.5f);

        // A score of 50 outranks the hunter's 15. Placed 12 units along +z, this rival should push
        // the hunter toward lower z within ten more frames.
        danger.Score = 50;
        danger.transform.position = hunter.transform.position + new Vector3(0, 0, 12);
        float z = hunter.transform.position.z;
        Run.Frames(10);
        Assert.True(hunter.transform.position.z < z - 0.5f);
    }

    [Fact]
    public void A_ball_gathers_a_free_animal_that_catches_up_and_turns_with_it()
    {
        Run.Start(PlayModel.Solo);
        Ball player = GameMain.Instance.Player;
        Animals animal = GameMain.Instance.sceneManager.followerList.Find(a => !a.IsEnabled && Run.Flat(a.transform.position - player.transform.position).magnitude > 5);
        // Putting the player 1 unit from the free animal lets a single frame of contact make the
        // player its leader.
        player.transform.position = animal.transform.position + new Vector3(1, 0, 0);
        Run.Frames(1);
        Assert.Same(player, animal.Leader);
        Assert.True(animal.IsEnabled);
        // The count is two: the follower each new player starts with, plus the animal just
        // gathered.
        Assert.Equal(2, player.GetComponent<FollowerTarget>().GetFollowerCount());

        player.Movement.Controller = player.gameObject.AddComponent<AutoControl>();
        // This is three seconds of AutoControl driving. The animal must stay within 5 flat units,
        // and its Root's yaw must match the player's Root after rounding to one decimal.
        Run.Frames(150);
        Assert.True(Run.Flat(animal.transform.position - player.transform.position).magnitude < 5);
        Assert.Equal(player.Root.eulerAngles.y, animal.transform.Find("Root").eulerAngles.y, 1);
    }

    [Fact]
    public void A_pet_that_drowns_under_a_live_leader_frees_its_slot()
    {
        Run.Start(PlayModel.Solo);
        FollowerTarget followers = GameMain.Instance.Player.GetComponent<FollowerTarget>();
        // The player starts with one follower, so drowning it brings the count back to 0.
        Animals pet = new List<Animals>(followers.FollowerDic.Keys)[0];
        pet.Drown();
        Assert.Equal(0, followers.GetFollowerCount());
        Assert.False(pet.gameObject.activeSelf);
    }

    [Fact]
    public void Follower_slots_spread_each_ring_over_a_full_turn()
    {
        // No scene is needed here: a bare FollowerTarget hands out the next slot on each GetTarget
        // call.
        FollowerTarget slots = new GameObject("Leader").AddComponent<FollowerTarget>();
        Vector3 last = Vector3.zero;
        // Rings 1 to 7 hold 6 + 12 + ... + 42 slots; the last one is the 42nd of ring 7.
        for (int i = 0; i < 168; i++)
        {
            last = slots.GetTarget();
        }
        // The expected x puts the 42nd slot at 41/42 of a full turn on a ring of radius 7 × 0.7 =
        // 4.9, taking the sine of its angle. It is compared to three decimals.
        Assert.Equal(Mathf.Sin(360f * 41 / 42 * Mathf.Deg2Rad) * 7 * 0.7f, last.x, 3);
    }

    [Fact]
    public void A_ball_two_levels_up_swallows_a_rival_and_one_level_up_does_not()
    {
        Run.Start();
        Run.Scatter();
        GameMain main = GameMain.Instance;
        Ball player = main.Player, near = main.enemys[0], victim = main.enemys[1];
        // Near and victim sit 3 units from the player on opposite sides, so only their scores
        // differ. Near is set to 5 and survives, while the victim keeps its starting score and is
        // swallowed.
        player.Score = 15;
        near.Score = 5;
        near.transform.position = player.transform.position + new Vector3(3, 0, 0);
        victim.transform.position = player.transform.position - new Vector3(3, 0, 0);
        Run.Frames(1);
        Assert.DoesNotContain(victim, main.allBall);
        Assert.DoesNotContain(victim, main.enemys);
        Assert.False(victim.gameObject.activeSelf);
        Assert.Contains(near, main.enemys);
        Assert.Equal(1, main.playerKillCount);
        Assert.Equal("KILL x1", Scene.KillTip.text);
        Assert.True(Scene.KillTip.gameObject.activeSelf);
    }

    [Fact]
    public void The_players_death_ends_the_round_and_NextLevel_starts_a_larger_one()
    {
        Run.Start();
        Run.Scatter();
        GameMain main = GameMain.Instance;
        bool over = false;
        main.gameOver += () => over = true;
        // A rival at score 15 placed on top of the player swallows it within one frame. That
        // raises gameOver, clears Player and takes away every rival's controller.
        main.enemys[0].Score = 15;
        main.enemys[0].transform.position = main.Player.transform.position;
        Run.Frames(1);
        Assert.True(over);
        Assert.Null(main.Player);
        Assert.All(main.enemys, r => Assert.Null(r.Movement.Controller));

        // At level 10, NextLevel must bring a fresh player and more rivals than the six of a first
        // Classic round.
        main.level = 10;
        main.NextLevel();
        Assert.Equal(main.EnemyCount, main.enemys.Count);
        Assert.True(main.enemys.Count > 6);
        Assert.NotNull(main.Player);
    }

    [Fact]
    public void The_camera_pulls_back_as_the_player_grows_and_fades_its_flash()
    {
        Run.Start(PlayModel.Solo);
        Ball player = GameMain.Instance.Player;
        Transform camera = CameraMove.Instance.transform;
        // The flash starts almost opaque and must be fully clear after 100 frames, which is two
        // seconds.
        Assert.True(CameraMove.Instance.flash.color.a > 0.9f);
        Run.Frames(100);
        Assert.Equal(0, CameraMove.Instance.flash.color.a);
        float near = Vector3.Distance(camera.position, player.transform.position);
        // Score 500 makes the player grow. Six seconds later the camera must stand more than 10
        // units farther away.
        player.Score = 500;
        Run.Frames(300);
        Assert.True(Vector3.Distance(camera.position, player.transform.position) > near + 10);
    }

    [Fact]
    public void A_tipped_building_becomes_a_ruin_and_ResetPosition_stands_it_up()
    {
        Run.Start(PlayModel.Solo);
        SceneCellPart cell = GameMain.Instance.sceneManager.GetComponentInChildren<SceneCellPart>();
        Assert.Equal(new[] { "Build0", "Build1", "Build2", "Build3" }, cell.Builds.ConvertAll(b => b.name));
        Build build = cell.Builds[0];
        Transform roof = build.transform.GetChild(0);
        Vector3 position = build.transform.localPosition, roofPosition = roof.localPosition;
        // Tilting 85° about x lays the building nearly flat. Moving the roof out of place lets the
        // later checks show that ResetPosition restores children too.
        build.transform.rotation = Quaternion.Euler(85, 0, 0);
        roof.localPosition += Vector3.one;
        Run.Frames(1);
        Assert.Equal(LayerMask.NameToLayer("Ruins"), build.gameObject.layer);
        Assert.Equal(LayerMask.NameToLayer("Ruins"), roof.gameObject.layer);

        // The upright check compares the angle after rounding to one decimal.
        build.ResetPosition();
        Assert.Equal(LayerMask.NameToLayer("Build"), roof.gameObject.layer);
        Assert.Equal(position, build.transform.localPosition);
        Assert.Equal(roofPosition, roof.localPosition);
        Assert.Equal(0, Vector3.Angle(Vector3.up, build.transform.up), 1);
    }
}
