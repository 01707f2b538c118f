using System;

/// <summary>
/// The game's levels by Exp: each starts at ExpFloor and ends at ExpLimit; a negative limit has no
/// end.
/// </summary>
internal static class LevelTable
{
    [Serializable]
    internal class LevelConfig
    {
        public int ExpFloor;
        public int ExpLimit;
    }

    internal static readonly LevelConfig[] Configs =
    {
        new LevelConfig { ExpFloor = 0, ExpLimit = 99 },
        new LevelConfig { ExpFloor = 100, ExpLimit = 299 },
        new LevelConfig { ExpFloor = 300, ExpLimit = 599 },
        new LevelConfig { ExpFloor = 600, ExpLimit = -1 },
    };
}
