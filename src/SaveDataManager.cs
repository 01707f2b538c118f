using LitJson;
using UnityEngine;

/// <summary>
/// Keeps the saved game in PlayerPrefs as the JSON that GameSave writes.
/// </summary>
internal class SaveDataManager
{
    const string SaveKey = "GameSave";
    static SaveDataManager instance;
    internal static SaveDataManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SaveDataManager();
            }
            return instance;
        }
    }

    internal void DoSave(ISaveType type)
    {
        PlayerPrefs.SetString(SaveKey, ((ISaveData)GameSave.Instance).WriteSave());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Hands the kept save to data; with none kept, data keeps its values.
    /// </summary>
    internal void Load(ISaveData data)
    {
        if (PlayerPrefs.HasKey(SaveKey))
        {
            data.LoadSave(PlayerPrefs.GetString(SaveKey));
        }
    }

    internal static bool JsonDataContainsKey(JsonData data, string key)
    {
        return data.IsObject && data.ContainsKey(key);
    }
}
