// Stand-in for Unity's Social API and Game Center (a sign-in service, not rebuilt): the local
// user signs in at once; leaderboards and achievement progress are kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        static readonly Dictionary<string, Dictionary<string, long>> boards = new Dictionary<string, Dictionary<string, long>>();
        internal static readonly Dictionary<string, double> progress = new Dictionary<string, double>();
        public static ILocalUser localUser { get; } = new LocalUser();

        public static ILeaderboard CreateLeaderboard() => new Leaderboard();

        /// <summary>
        /// Keeps each user's best score on the board.
        /// </summary>
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!boards.TryGetValue(board, out var scores)) boards[board] = scores = new Dictionary<string, long>();
            if (!scores.TryGetValue(localUser.id, out var best) || best < score) scores[localUser.id] = score;
            callback(true);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Social.progress[achievementID] = progress;
            callback(true);
        }

        /// <summary>
        /// This only logs in the stub, where Unity opens the platform's achievements screen. The
        /// leaderboard call below only logs too.
        /// </summary>
        public static void ShowAchievementsUI() => Debug.Log("Social: achievements");
        public static void ShowLeaderboardUI() => Debug.Log("Social: leaderboard");

        class LocalUser : ILocalUser
        {
            public string userName => "Player";
            public string id => "local";
            public bool underage => false;
            public bool authenticated { get; private set; }
            public IUserProfile[] friends => new IUserProfile[0];
            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback(true);
            }
        }

        class Score : IScore
        {
            public string userID { get; set; }
            public long value { get; set; }
            public int rank { get; set; }
        }

        class Leaderboard : ILeaderboard
        {
            public string id { get; set; }
            public IScore localUserScore { get; private set; }
            public IScore[] scores { get; private set; } = new IScore[0];

            /// <summary>
            /// Highest first; the local user's rank is 0 while it has no score.
            /// </summary>
            public void LoadScores(Action<bool> callback)
            {
                boards.TryGetValue(id, out var board);
                scores = (board ?? new Dictionary<string, long>()).OrderByDescending(p => p.Value)
                    .Select((p, i) => (IScore)new Score { userID = p.Key, value = p.Value, rank = i + 1 }).ToArray();
                localUserScore = scores.FirstOrDefault(s => s.userID == localUser.id) ?? new Score { userID = localUser.id };
                callback(true);
            }
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
        bool underage { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        IUserProfile[] friends { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IScore
    {
        string userID { get; }
        long value { get; }
        int rank { get; }
    }

    public interface ILeaderboard
    {
        string id { get; set; }
        IScore localUserScore { get; }
        IScore[] scores { get; }
        void LoadScores(Action<bool> callback);
    }

    /// <summary>
    /// This is empty in the stub, while Unity's IAchievement has id, percentCompleted, completed
    /// and other members, plus a ReportProgress method.
    /// </summary>
    public interface IAchievement
    {
    }

    public interface IAchievementDescription
    {
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
}
