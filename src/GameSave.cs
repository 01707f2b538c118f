/*
 * Lazily created singleton holding the player's persistent data. Most setters store the value and
 * request a save through `SaveDataManager`, and several also raise a change event. `WriteSave`
 * produces JSON with a version key and a `data` object. `LoadSave` reads that shape back into the
 * backing fields. The game mode is kept apart in PlayerPrefs.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 存储数据单例c
/// </summary>
public class GameSave : ISaveData
{
    /// <summary>
    /// GameSave的单例化
    /// </summary>
    private static GameSave _instance;
    /// <summary>
    /// Must be assigned before `Exp` is set or `GetLevel` is called, since both index this array.
    /// </summary>
    internal LevelTable.LevelConfig[] levelConfigs;
    /// <summary>
    /// GameSave的构造函数，未实例化
    /// </summary>
    public GameSave()
    {

    }

    /// <summary>
    /// 暴露的唯一接口，返回实例
    /// </summary>
    public static GameSave Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameSave();
            }
            return _instance;
        }
    }

    #region 存档数据
    private int goldCount = 0;
    internal GameEvent<int> SetGoldCount;
    /// <summary>
    /// Setting the same amount does nothing. A new amount updates the field, notifies listeners
    /// with it and then saves.
    /// </summary>
    public int GoldCount { get => goldCount; set {
            if (value!=goldCount)
            {
                goldCount = value;
                if (SetGoldCount!=null)
                {
                    SetGoldCount(goldCount);
                }
                SaveDataManager.Instance.DoSave(ISaveType.None);
            }
        } }
    /// <summary>
    /// 声音开启
    /// </summary>

    private bool gameVoice = true;
    internal GameEvent<bool> OnVoiceChange;
    /// <summary>
    /// Raises its event on change but requests no save, and `WriteData` does not write this value.
    /// </summary>
    public bool GameVoice
    {
        get => gameVoice;
        set
        {
            if (gameVoice!=value)
            {
                gameVoice = value;
                if (OnVoiceChange!=null)
                {
                    OnVoiceChange(gameVoice);
                }
            }
        }
    }
    /// <summary>
    /// 音乐开启
    /// </summary>
    internal GameEvent<bool> OnMusicChange;
    private bool gameMusic = true;
    /// <summary>
    /// On change it notifies listeners and saves. It is stored in JSON as 1 or 0.
    /// </summary>
    public bool GameMusic
    {
        get => gameMusic;
        set
        {
            if (gameMusic!=value)
            {
                gameMusic = value;
                if (OnMusicChange!=null)
                {
                    OnMusicChange(gameMusic);
                }
                SaveDataManager.Instance.DoSave(ISaveType.None);
            }
        }
    }


    string name = "玩家";

    /// <summary>
    /// 玩家名称
    /// </summary>
    public string SaveName { get => name; set { name=value;
            SaveDataManager.Instance.DoSave(ISaveType.None);
        } }

    /// <summary>
    /// Overwritten from the loaded `verson` key; `WriteSave` always writes "0" whatever this holds.
    /// </summary>
    string version = "0.1";


    /// <summary>
    /// 经验值
    /// </summary>
    private int exp;
    internal GameEvent<LevelTable.LevelConfig> OnExpChange;
    /// <summary>
    /// `OnExpChange` is invoked without a null check, so it needs a subscriber before any
    /// assignment. Listeners get the level config for the new total, and then a save is requested.
    /// </summary>
    public int Exp { get => exp; set { exp = value; 
            OnExpChange(GetLevel());
            SaveDataManager.Instance.DoSave(ISaveType.None);
        } }

    /// <summary>
    /// 计算当前众多category中经验值对应目前的category
    /// </summary>
    internal LevelTable.LevelConfig GetLevel()
    {

        // Returns the first config whose floor is at or below `Exp` and whose limit is at or above
        // it, with a negative limit meaning no ceiling. With [0–99] and [100–−1], Exp 150 picks
        // the second. If none matches, the first config is returned.
        for (int i = 0; i < levelConfigs.Length; i++)
        {
            if (levelConfigs[i].ExpFloor <= Exp)
            {
                if (levelConfigs[i].ExpLimit >= Exp || levelConfigs[i].ExpLimit < 0)
                {
                    return levelConfigs[i];
                }
            }

        }
        Debug.Log("levelConfigs"+levelConfigs.Length);
        return levelConfigs[0];
    }

    /// <summary>
    /// 写入保存的数据
    /// </summary>
    string ISaveData.WriteSave()
    {

        JsonData jsonData = new JsonData();


        // The key is spelled `verson`, matching what `LoadSave` looks for.
        jsonData["verson"] = "0";


        return WriteData(jsonData);

    }
    private string WriteData(JsonData jsonData)
    {
        jsonData["data"] = new JsonData();

        jsonData["data"]["Exp"] = Exp;

        jsonData["data"]["GoldCount"] = GoldCount;

        jsonData["data"]["SaveName"] = SaveName;

        // Stored as an int so that `LoadData` can read it back with an `(int)` cast.
        jsonData["data"]["GameMusic"] = GameMusic==true?1:0;

        jsonData["data"]["ModelId"] = ModelId;

        jsonData["data"]["ChassisId"] = chassisId;

        // Written as the raw comma-separated string, for example "1,1,0", not as a JSON array.
        jsonData["data"]["ModelUnlock"] = modelUnlock;

        // LitJson keeps the float as a double, which is why `LoadData` casts through double.
        jsonData["data"]["BestSoloProcess"] = BestSoloProcess;



        string end_jsonStr = jsonData.ToJson();
        Debug.Log("存档" + end_jsonStr);
        return end_jsonStr;
    }
    /// <summary>
    /// Keys missing from the JSON leave the current values untouched. An empty object therefore
    /// keeps the defaults.
    /// </summary>
    public void LoadSave(string Data)
    {
        Debug.Log("存档初始化Load:" + Data);


        JsonData jsonData = JsonMapper.ToObject(Data);


        if (SaveDataManager.JsonDataContainsKey(jsonData, "verson"))
        {
            this.version = jsonData["verson"].ToString();
        }



        if (SaveDataManager.JsonDataContainsKey(jsonData, "data"))
        {
            JsonData dataJsData = jsonData["data"];
            Debug.Log(dataJsData.ToJson());
            LoadData(dataJsData);
        }


    }

    /// <summary>
    /// Writes the backing fields directly, so loading raises no events and requests no save. The
    /// `(int)` casts expect JSON integers at those keys.
    /// </summary>
    private void LoadData(JsonData jsonData)
    {
        Debug.Log("存档初始化Load:" + jsonData.ToJson());
        if (SaveDataManager.JsonDataContainsKey(jsonData, "Exp"))
        {
            this.exp = (int)jsonData["Exp"];
        }
        if (SaveDataManager.JsonDataContainsKey(jsonData, "GoldCount"))
        {
            this.goldCount = (int)jsonData["GoldCount"];
        }
        if (SaveDataManager.JsonDataContainsKey(jsonData, "SaveName"))
        {
            this.name = jsonData["SaveName"].ToString();
        }
        if (SaveDataManager.JsonDataContainsKey(jsonData, "GameMusic"))
        {
            this.gameMusic = (int)jsonData["GameMusic"]==1 ? true : false;
        }

        if (SaveDataManager.JsonDataContainsKey(jsonData, "ModelId"))
        {
            modelId = (int)jsonData["ModelId"];
        }
        if (SaveDataManager.JsonDataContainsKey(jsonData, "ChassisId"))
        {
            chassisId = (int)jsonData["ChassisId"];
        }
        if (SaveDataManager.JsonDataContainsKey(jsonData, "ModelUnlock"))
        {
            modelUnlock = jsonData["ModelUnlock"].ToString();
        }
        if (SaveDataManager.JsonDataContainsKey(jsonData, "BestSoloProcess"))
        {
            bestSoloProcess = (float)(double)jsonData["BestSoloProcess"];
        }
    }

    public void RemoveSave()
    {

    }
    #endregion

    #region 自定义解析参数


    string modelUnlock = string.Empty;
    /// <summary>
    /// Parses a new list on each read, so "1,0,1" gives [true, false, true]. Changes to the
    /// returned list persist only when it is assigned back. With nothing stored, there is one entry
    /// per model from `ModelSkinManager`, and only the first three are unlocked.
    /// </summary>
    public List<bool> ModelUnlock { get
        {
            List<bool> result = new List<bool>();
            if (modelUnlock!=string.Empty)
            {
                string[] splits = modelUnlock.Split(',');
                for (int i = 0; i < splits.Length; i++)
                {
                    result.Add(int.Parse(splits[i]) == 1);
                }
            }
            else
            {
                for (int i = 0; i < ModelSkinManager.Instance.GetModelCount(); i++)
                {
                    if (i<3)
                    {
                        result.Add(true);
                    }
                    else
                    {
                        result.Add(false);
                    }
                }
            }

            return result;
        }
        set
        {
            // Rebuilds the string from scratch, so [true, true, false] becomes "1,1,0" with no
            // trailing comma, and then saves.
            modelUnlock = string.Empty;
            for (int i = 0; i < value.Count; i++)
            {
                modelUnlock += value[i] ? 1 : 0;
                if (i+1<value.Count)
                {
                    modelUnlock += ",";
                }
            }
            SaveDataManager.Instance.DoSave(ISaveType.None);
        }
    }

    int modelId;
    public int ModelId
    {
        get
        {
            return modelId;
        }
        set
        {
            modelId = value;
            SaveDataManager.Instance.DoSave(ISaveType.None);
        }
    }

    int chassisId;
    public int ChassisId
    {
        get
        {
            return chassisId;
        }
        set
        {
            chassisId = value;
        SaveDataManager.Instance.DoSave(ISaveType.None);
        }
    }


    float bestSoloProcess = 0;

    public float BestSoloProcess { get => bestSoloProcess; set {

            // Only a higher value is kept and saved. Equal or lower values are ignored.
            if(bestSoloProcess<value)
            {
                bestSoloProcess = value;
                SaveDataManager.Instance.DoSave(ISaveType.None);
            }
           
        } }

    PlayModel gameModel;

    /// <summary>
    /// Read from PlayerPrefs each time, defaulting to 0 when the key is absent. The `gameModel`
    /// field is written but never read here.
    /// </summary>
    public PlayModel GameModel { get {
            int m = 0;
            if (UnityEngine.PlayerPrefs.HasKey("GameModel"))
            {
                m = UnityEngine.PlayerPrefs.GetInt("GameModel");
            }
            return (PlayModel)m;
        } set {

            gameModel = value;
            UnityEngine.PlayerPrefs.SetInt("GameModel", (int)gameModel);
            UnityEngine.PlayerPrefs.Save();
        } }

    int soloBestCount = 0;
    /// <summary>
    /// Saves on every assignment. This value is not among the keys `WriteData` writes.
    /// </summary>
    public int SoloBestCount { get => soloBestCount; set 
        { 
            soloBestCount = value;
            SaveDataManager.Instance.DoSave(ISaveType.None);
        } }
    #endregion
}
