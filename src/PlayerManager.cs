/// <summary>
/// The player's balls. The first instance to wake becomes Instance.
/// </summary>
internal class PlayerManager : BallManager
{
    static PlayerManager instance;
    internal static PlayerManager Instance => instance;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
}
