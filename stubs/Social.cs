// Stand-in for the Unity engine's social API (Social, UnityEngine.SocialPlatforms) and its local
// platform: the player signs in on this machine, each leaderboard keeps its best score, unlocked
// achievements are kept, and the UI calls print them.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active { get; set; } = new Local();
        public static ILocalUser localUser => Active.localUser;

        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);
        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ShowLeaderboardUI();
        void ShowAchievementsUI();
    }

    public class Local : ISocialPlatform, ILocalUser
    {
        protected readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
        readonly SortedSet<string> unlocked = new SortedSet<string>();

        public ILocalUser localUser => this;
        public bool authenticated { get; protected set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }

        // Nothing is kept for a player who is signed out.
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (authenticated && score > bestScores.GetValueOrDefault(board, long.MinValue)) bestScores[board] = score;
            callback(authenticated);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (authenticated && progress >= 100) unlocked.Add(achievementID);
            callback(authenticated);
        }

        public virtual void ShowLeaderboardUI()
        {
            foreach (var best in bestScores) Debug.Log("Leaderboard " + best.Key + ": " + best.Value);
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("Achievements unlocked: " + string.Join(", ", unlocked));
        }
    }
}
