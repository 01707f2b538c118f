/*
 * Checks the systems around play: Game Center through the in-memory Social stub, UI widgets,
 * steering controllers, timed and pooled effects, and the skull on each ball. Most tests rebuild
 * the scene with Run.Start and count time in 0.02-second frames. UI handlers are called directly
 * with empty event data, as the host would call them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class SideTests
{
    [Fact]
    public void Game_Center_signs_in_loads_the_board_and_takes_a_score_and_progress()
    {
        bool signedIn = false, reported = false;
        // The stub signs in at once, so the callback has already run when the call returns. With
        // no score reported yet, MaxScore reads 0.
        GameCenterManager.Instance.SetGameCenterInitCallBack(success => signedIn = success);
        Assert.True(signedIn);
        Assert.Equal(0, GameCenterManager.Instance.MaxScore);

        // After one report the stub's board holds only the local 120. That makes it both the local
        // and the top score, at rank 1.
        GameCenterManager.Instance.ReportScore(120, success => reported = success);
        Assert.True(reported);
        Assert.Equal(120, GameCenterManager.Instance.LocalScore);
        Assert.Equal(120, GameCenterManager.Instance.MaxScore);
        Assert.Equal(1, GameCenterManager.Instance.Rank);

        GameCenterManager.Instance.ReportProgress(50, "FirstKill");
        // Progress lands in the stub's progress dictionary under the achievement id.
        Assert.Equal(50, Social.progress["FirstKill"]);
    }

    /// <summary>
    /// At -290 the content settles at -300 and skin 1 is taken. At -880 it settles at -900, yet
    /// ModelId keeps the 0 set below, so the skin there is not taken.
    /// </summary>
    [Theory]
    [InlineData(-290, 1)]
    [InlineData(-880, 0)]
    public void The_skin_carousel_picks_the_nearest_skin_when_it_is_unlocked(float contentX, int picked)
    {
        GameSave.Instance.ModelUnlock = new List<bool> { true, true, true, false, false };
        GameSave.Instance.ModelId = 0;
        Run.Start();
        CenterOnChild carousel = UI_GamePlay.instance.GetComponentInChildren<CenterOnChild>();
        Run.Frames(1);
        // The content is moved between OnDrag and OnEndDrag, as a real drag would move it.
        carousel.OnDrag(new PointerEventData());
        carousel.ScrollRect.content.localPosition = new Vector3(contentX, 0, 0);
        carousel.OnEndDrag(new PointerEventData());
        Assert.Equal(picked, GameSave.Instance.ModelId);
        // Fifty frames let the content glide to its resting place, compared after rounding to one
        // decimal.
        Run.Frames(50);
        Assert.Equal(contentX < -500 ? -900 : -300, carousel.ScrollRect.content.localPosition.x, 1);
    }

    [Fact]
    public void The_name_field_shows_stores_and_restores_the_saved_name()
    {
        Run.Start();
        InputField field = UI_GamePlay.instance.GetComponentInChildren<InputField>();
        GameSave.Instance.SaveName = "Ann";
        // Switching the field off and on makes it show the name saved just before.
        field.gameObject.SetActive(false);
        field.gameObject.SetActive(true);
        Assert.Equal("Ann", field.text);
        field.onEndEdit.Invoke("Bob");
        Assert.Equal("Bob", GameSave.Instance.SaveName);
        // An empty end edit puts the saved name, Bob, back into the field.
        field.text = "";
        field.onEndEdit.Invoke("");
        Assert.Equal("Bob", field.text);
    }

    [Fact]
    public void ScreenClick_turns_toward_the_held_half_and_AutoControl_drives_ahead()
    {
        Run.Start(PlayModel.Solo);
        Ball player = GameMain.Instance.Player;
        player.Movement.Controller = player.gameObject.AddComponent<ScreenClick>();
        // x = 100 lies in the left part of the default 1080-wide screen. Half a second later the
        // yaw must lie between 180 and 359, a heading into the -x half.
        Input.SetMouse(true, new Vector3(100, 960, 0));
        Run.Frames(25);
        Assert.InRange(player.transform.eulerAngles.y, 180, 359);

        player.Movement.Controller = player.gameObject.AddComponent<AutoControl>();
        Vector3 start = player.transform.position, forward = player.transform.forward;
        Run.Frames(50);
        // One second of AutoControl must carry the player more than 3 units along its starting
        // forward, without turning it.
        Assert.True(Vector3.Dot(player.transform.position - start, forward) > 3);
        Assert.Equal(forward, player.transform.forward);
    }

    [Fact]
    public void The_kill_tip_switches_itself_off_after_its_time()
    {
        Run.Start();
        int finished = 0;
        EffectTimeTrigger trigger = Scene.KillTip.GetComponent<EffectTimeTrigger>();
        trigger.OnFinish += () => finished++;
        // After 90 frames (1.8 s) the tip is still on, and 20 more (2.2 s in all) switch it off,
        // so its time lies between the two. OnFinish fires exactly once.
        UI_GamePlay.instance.Killtip(1);
        Run.Frames(90);
        Assert.True(trigger.gameObject.activeSelf);
        Run.Frames(20);
        Assert.False(trigger.gameObject.activeSelf);
        Assert.Equal(1, finished);
    }

    [Fact]
    public void A_pooled_effect_switches_its_parts_off_one_a_frame_then_is_reused()
    {
        Run.Start();
        // The prefab is built by hand. Effect starts inactive and holds a Fractured child, which
        // holds Chunk, and then a Particles child, which is why child 1 is Particles.
        var prefab = new GameObject("Effect");
        prefab.SetActive(false);
        var chunk = new GameObject("Chunk");
        var fractured = new GameObject("Fractured");
        fractured.transform.SetParent(prefab.transform, false);
        chunk.transform.SetParent(fractured.transform, false);
        new GameObject("Particles").transform.SetParent(prefab.transform, false);
        var vfx = prefab.AddComponent<VFXEntity>();
        vfx.fracturedObjects = new[] { fractured.AddComponent<FracturedObject>() };
        vfx.particleSystems = new[] { prefab.transform.GetChild(1).gameObject.AddComponent<ParticleSystem>() };
        // 0.09 s is 4.5 frames of 0.02 s. After five frames the parts go off one frame apart:
        // first the fractured parts with their chunks put back to zero, then the particles, then
        // the whole effect.
        vfx.lifeTime = 0.09f;
        var pool = new EntityManager(vfx);

        var effect = (VFXEntity)pool.Creat(null, Vector3.zero, Vector3.zero);
        Transform part = effect.fracturedObjects[0].transform;
        // Moving the chunk shows that switching the part off returns it to its starting local
        // position.
        part.GetChild(0).localPosition = Vector3.one;
        Run.Frames(5);
        Assert.False(part.gameObject.activeSelf);
        Assert.Equal(Vector3.zero, part.GetChild(0).localPosition);
        Assert.True(effect.particleSystems[0].gameObject.activeSelf);
        Run.Frames(1);
        Assert.False(effect.particleSystems[0].gameObject.activeSelf);
        Run.Frames(1);
        Assert.False(effect.gameObject.activeSelf);
        // Once inactive, the same object comes back from Creat with its parts switched on again.
        Assert.Same(effect, pool.Creat(null, Vector3.zero, Vector3.zero));
        Assert.True(part.gameObject.activeSelf);
    }

    [Fact]
    public void The_skull_grows_and_spins_with_its_balls_level()
    {
        Run.Start(PlayModel.Solo);
        Ball player = GameMain.Instance.Player;
        Transform skull = player.GetComponentInChildren<Skull>().transform;
        // At the starting level the scale is 1.5. At score 15 it must reach 2.1 within a second,
        // with the local yaw between 60 and 80 degrees.
        Assert.Equal(1.5f, skull.localScale.x, 3);
        player.Score = 15;
        Run.Frames(50);
        Assert.Equal(2.1f, skull.localScale.x, 3);
        Assert.InRange(skull.localRotation.eulerAngles.y, 60, 80);
    }
}
