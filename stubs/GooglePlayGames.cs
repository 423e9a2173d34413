// Stand-in for the Google Play Games plug-in: sign-in succeeds when the environment variable
// PLAY_GAMES_ACCOUNT names a player. Signed in, achievements unlock and each leaderboard keeps its
// best; the Play Games screens put their lines in `screen`, which the player prints.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();
        public static readonly List<string> screen = new List<string>();
        readonly List<string> unlocked = new List<string>();
        readonly Dictionary<string, long> best = new Dictionary<string, long>();
        bool signedIn;

        public static void Activate() => Social.Active = Instance;

        public ILocalUser localUser => this;

        public void Authenticate(Action<bool> callback)
        {
            signedIn = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("PLAY_GAMES_ACCOUNT"));
            callback(signedIn);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (signedIn && !unlocked.Contains(achievementID)) unlocked.Add(achievementID);
            callback(signedIn);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (signedIn) best[board] = best.TryGetValue(board, out var old) ? Math.Max(old, score) : score;
            callback(signedIn);
        }

        public void ShowAchievementsUI() => screen.Add("Achievements: " + string.Join(", ", unlocked));

        public void ShowLeaderboardUI() =>
            screen.Add("Leaderboards: " + (best.Count == 0 ? "no scores yet" : string.Join(", ", best.Select(b => b.Key + " " + b.Value))));
    }
}

namespace GooglePlayGames.BasicApi { }

namespace GooglePlayGames.BasicApi.Multiplayer { }
