// Stand-in for the Google Play Games plugin (GooglePlayGames, GooglePlayGames.BasicApi): there is no
// sign-in service here. The platform is the engine's local one, with sign-out and a default
// leaderboard for its UI.
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : Local
    {
        string defaultLeaderboard;

        public static PlayGamesPlatform Instance { get; private set; }
        public static bool DebugLogEnabled { get; set; }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            Instance = new PlayGamesPlatform();
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public void SetDefaultLeaderboardForUI(string leaderboardId)
        {
            defaultLeaderboard = leaderboardId;
        }

        public void SignOut()
        {
            authenticated = false;
        }

        public override void ShowLeaderboardUI()
        {
            if (defaultLeaderboard == null) base.ShowLeaderboardUI();
            else Debug.Log("Leaderboard " + defaultLeaderboard + ": " + bestScores.GetValueOrDefault(defaultLeaderboard));
        }
    }
}
