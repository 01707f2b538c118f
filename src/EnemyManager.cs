/// <summary>
/// The rivals' balls. The first instance to wake becomes Instance.
/// </summary>
internal class EnemyManager : BallManager
{
    static EnemyManager instance;
    internal static EnemyManager Instance => instance;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
}
