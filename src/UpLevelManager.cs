/*
 * One lazily created shared instance holds the threshold table; Init must fill it before GetLevel,
 * which walks it upward from level 1.
 */
using System.Collections.Generic;

/// <summary>
/// The score each level needs: level n needs ScoreStep × (1 + 2 + … + (n − 1)).
/// </summary>
internal class UpLevelManager
{
    const int MaxLevel = 30;
    const float ScoreStep = 5;
    static UpLevelManager instance;
    internal static UpLevelManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UpLevelManager();
            }
            return instance;
        }
    }

    readonly List<float> levelScores = new List<float>();

    internal void Init()
    {
        levelScores.Clear();
        for (int i = 0; i < MaxLevel; i++)
        {
            levelScores.Add(ScoreStep * i * (i + 1) / 2);
        }
    }

    /// <summary>
    /// Score 20 passes 5 and 15 but not 30, giving level 3; the result runs from 1 to 30, and is 1
    /// while the table is empty.
    /// </summary>
    internal int GetLevel(float score)
    {
        int level = 1;
        while (level < levelScores.Count && score >= levelScores[level])
        {
            level++;
        }
        return level;
    }
}
