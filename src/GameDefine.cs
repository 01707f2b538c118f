internal static class GameDefine
{
    /// <summary>
    /// Power curve of the camera's pull-back against the hole's radius.
    /// </summary>
    internal const float HoleGrowRate = 0.5f;
}
