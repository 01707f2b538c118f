public interface ISaveData
{
    string WriteSave();
    void LoadSave(string Data);
}

public enum ISaveType
{
    None,
}
