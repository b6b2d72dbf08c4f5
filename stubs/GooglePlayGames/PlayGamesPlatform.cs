// Stand-in for the sign-in and games service (GooglePlayGames): no service is reached. Sign-in
// succeeds, but for the first N tries when the environment variable PLAYGAMES_REFUSE is N, so
// the not-signed-in paths run. Reported scores and achievements are kept and printed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames.BasicApi
{
    /// <summary>Only keeps this namespace, which LevelManager names in a using, in existence.</summary>
    public static class NamespaceKeeper { }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static PlayGamesPlatform Instance { get; set; } = new PlayGamesPlatform(
            int.TryParse(Environment.GetEnvironmentVariable("PLAYGAMES_REFUSE"), out var n) ? n : 0);

        int refusals;
        public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
        public readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();

        public PlayGamesPlatform(int signInsToRefuse) { refusals = signInsToRefuse; }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser => this;
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            if (!authenticated && refusals-- <= 0) authenticated = true;
            Console.WriteLine("[games service] sign-in " + (authenticated ? "accepted" : "refused"));
            callback(authenticated);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (authenticated) Achievements[achievementID] = progress;
            Console.WriteLine($"[games service] achievement {achievementID} {progress}%" + (authenticated ? "" : " not sent: not signed in"));
            callback(authenticated);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (authenticated) Scores[board] = score;
            Console.WriteLine($"[games service] score {score} on {board}" + (authenticated ? "" : " not sent: not signed in"));
            callback(authenticated);
        }

        public void ShowLeaderboardUI()
        {
            Console.WriteLine("[games service] leaderboards:");
            foreach (var s in Scores) Console.WriteLine($"  {s.Key}: {s.Value}");
        }

        public void ShowAchievementsUI()
        {
            Console.WriteLine("[games service] achievements:");
            foreach (var a in Achievements) Console.WriteLine($"  {a.Key}: {a.Value}%");
        }
    }
}
