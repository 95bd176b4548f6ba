// Stand-in for the Unity engine's Social API (UnityEngine.Social and the UnityEngine.SocialPlatforms interfaces),
// written for this project from its calls; not Unity's code. It plays the part of Unity's local fallback where no
// Game Center exists: a local user signs in at once, scores and achievement progress are kept in memory, and the
// "UI" calls print what is kept to standard output. Callbacks run at once.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
        bool underage { get; }
        IUserProfile[] friends { get; }
    }

    public interface IScore
    {
        long value { get; }
        int rank { get; }
    }

    public interface ILeaderboard
    {
        string id { get; set; }
        IScore localUserScore { get; }
        void LoadScores(Action<bool> callback);
    }

    public interface IAchievement { }

    public interface IAchievementDescription { }
}

namespace UnityEngine
{
    public static class Social
    {
        private static readonly LocalUser user = new LocalUser();
        // Best score per leaderboard id and progress per achievement id, in the order first reported.
        private static readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
        private static readonly Dictionary<string, double> progress = new Dictionary<string, double>();

        public static ILocalUser localUser => user;

        public static ILeaderboard CreateLeaderboard() => new Leaderboard();

        /// <summary>Keeps the best score per leaderboard id; fails (false) before sign-in.</summary>
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = user.authenticated && board != null;
            if (ok && (!bestScores.TryGetValue(board, out long best) || score > best)) bestScores[board] = score;
            callback?.Invoke(ok);
        }

        /// <summary>Keeps the progress per achievement id; fails (false) before sign-in.</summary>
        public static void ReportProgress(string achievementID, double progressValue, Action<bool> callback)
        {
            bool ok = user.authenticated && achievementID != null;
            if (ok) progress[achievementID] = progressValue;
            callback?.Invoke(ok);
        }

        public static void ShowLeaderboardUI()
        {
            if (bestScores.Count == 0) Console.WriteLine("Leaderboard: no scores");
            foreach (var pair in bestScores)
                Console.WriteLine("Leaderboard " + pair.Key + ": " + pair.Value.ToString(CultureInfo.InvariantCulture));
        }

        public static void ShowAchievementsUI()
        {
            if (progress.Count == 0) Console.WriteLine("Achievement: no progress");
            foreach (var pair in progress)
                Console.WriteLine("Achievement " + pair.Key + ": " + pair.Value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>Forgets the sign-in, the kept scores and the kept progress.</summary>
        internal static void Reset()
        {
            user.authenticated = false;
            bestScores.Clear();
            progress.Clear();
        }

        private sealed class LocalUser : ILocalUser
        {
            public string userName => "Local User";
            public string id => "0";
            public bool underage => false;
            public bool authenticated { get; set; }
            public IUserProfile[] friends => Array.Empty<IUserProfile>();

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback?.Invoke(true);
            }
        }

        private sealed class Score : IScore
        {
            public long value { get; set; }
            public int rank { get; set; }
        }

        private sealed class Leaderboard : ILeaderboard
        {
            public string id { get; set; }
            public IScore localUserScore { get; private set; } = new Score();

            /// <summary>Fills localUserScore from the best score kept for id (rank 1; 0 and rank 0 when none).</summary>
            public void LoadScores(Action<bool> callback)
            {
                if (!user.authenticated) { callback?.Invoke(false); return; }
                localUserScore = id != null && bestScores.TryGetValue(id, out long best)
                    ? new Score { value = best, rank = 1 }
                    : new Score();
                callback?.Invoke(true);
            }
        }
    }
}
