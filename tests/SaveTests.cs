/*
 * Checks saving and pooling. Values written through GameSave.Instance must come back when
 * SaveDataManager loads them into a new GameSave, and GameModel must read back from PlayerPrefs.
 * Exp must select its LevelTable entry, and AnimalsManager's pool must reuse and release animals.
 * The stub PlayerPrefs keeps everything in memory, so the prefs and GameSave.Instance carry over
 * between tests.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SaveTests
{
    [Fact]
    public void Every_saved_value_survives_DoSave_and_a_load_into_a_fresh_GameSave()
    {
        GameSave save = GameSave.Instance;
        save.levelConfigs = LevelTable.Configs;
        // Exp is written only after levelConfigs and OnExpChange are in place. The theory below
        // shows that writing Exp looks up its level in the table and raises that event.
        save.OnExpChange = config => { };
        save.Exp = 321;
        // Gold, music and best progress are written relative to their current values, so each one
        // really changes whatever earlier tests left in the shared save.
        save.GoldCount = save.GoldCount + 7;
        save.SaveName = "Saved";
        save.GameMusic = !save.GameMusic;
        save.ModelId = 4;
        save.ChassisId = 2;
        save.ModelUnlock = new List<bool> { true, false, true, true, false };
        save.BestSoloProcess = save.BestSoloProcess + 0.5f;

        var fresh = new GameSave();
        SaveDataManager.Instance.Load(fresh);
        Assert.Equal(321, fresh.Exp);
        Assert.Equal(save.GoldCount, fresh.GoldCount);
        Assert.Equal("Saved", fresh.SaveName);
        Assert.Equal(save.GameMusic, fresh.GameMusic);
        Assert.Equal(4, fresh.ModelId);
        Assert.Equal(2, fresh.ChassisId);
        Assert.Equal(save.ModelUnlock, fresh.ModelUnlock);
        Assert.Equal(save.BestSoloProcess, fresh.BestSoloProcess);
    }

    [Fact]
    public void GameModel_is_kept_in_PlayerPrefs()
    {
        GameSave.Instance.GameModel = PlayModel.Solo;
        // A new GameSave reads GameModel back from the prefs. Classic is then put back on the
        // shared instance.
        Assert.Equal(PlayModel.Solo, new GameSave().GameModel);
        GameSave.Instance.GameModel = PlayModel.Classic;
    }

    /// <summary>
    /// Exp values 0, 150 and 5000 must select entries 0, 1 and 3 of LevelTable.Configs. The event
    /// must pass that very object.
    /// </summary>
    [Theory]
    [InlineData(0, 0)]
    [InlineData(150, 1)]
    [InlineData(5000, 3)]
    public void Exp_maps_to_its_level_of_the_table_and_raises_OnExpChange(int exp, int index)
    {
        var save = new GameSave { levelConfigs = LevelTable.Configs };
        LevelTable.LevelConfig raised = null;
        save.OnExpChange = config => raised = config;
        save.Exp = exp;
        Assert.Same(LevelTable.Configs[index], raised);
    }

    [Fact]
    public void The_pool_reuses_a_destroyed_entity_and_DestoryAll_hands_every_live_one_back()
    {
        Run.Start(PlayModel.Solo);
        Animals first = AnimalsManager.Instance.Creat(Vector3.zero, Vector3.zero);
        Animals second = AnimalsManager.Instance.Creat(Vector3.one, Vector3.zero);
        // Once destroyed, the animal is inactive, so the next Creat returns the same object moved
        // to the new position.
        first.DestroyEntity();
        Assert.False(first.gameObject.activeSelf);
        Animals again = AnimalsManager.Instance.Creat(Vector3.up, Vector3.zero);
        Assert.Same(first, again);
        Assert.Equal(Vector3.up, again.transform.position);
        // DestoryAll must switch off every live animal: the two made here and all those in the
        // scene's follower list.
        AnimalsManager.Instance.DestoryAll();
        Assert.False(again.gameObject.activeSelf || second.gameObject.activeSelf);
        Assert.All(GameMain.Instance.sceneManager.followerList, a => Assert.False(a.gameObject.activeSelf));
    }
}
