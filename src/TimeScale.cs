/// <summary>
/// While HangUp is set the game is on hold: movements apply no turn or velocity.
/// </summary>
internal static class TimeScale
{
    internal static bool HangUp;
}
