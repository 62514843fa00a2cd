// Stand-in for Google Play Games (not its code): no service is reached. A local player signs in;
// scores and achievement progress are kept in a file on this machine (PlayGames.txt unless
// storePath is set), so a later start loads them; the service's screens print what is kept.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }

    public enum LeaderboardStart { PlayerCentered }

    public enum LeaderboardCollection { Public }

    public enum LeaderboardTimeSpan { AllTime }

    public class LeaderboardScoreData
    {
        public IScore PlayerScore;
    }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>Saved games are not used; declared so that the namespace exists.</summary>
    public interface ISavedGameClient
    {
    }
}

namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;

    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static string storePath = "PlayGames.txt";
        public static PlayGamesPlatform Instance { get; private set; }

        class Score : IScore
        {
            public long value { get; set; }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { Instance = new PlayGamesPlatform(); }

        public static PlayGamesPlatform Activate()
        {
            if (Instance == null)
                Instance = new PlayGamesPlatform();
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser { get { return this; } }

        public void Authenticate(Action<bool> callback) { callback(true); }

        /// <summary>Each line holds a kind ("score" or "achievement"), an id and the best value.</summary>
        static Dictionary<string, double> Load()
        {
            var kept = new Dictionary<string, double>();
            if (File.Exists(storePath))
                foreach (string line in File.ReadAllLines(storePath))
                {
                    string[] parts = line.Split('\t');
                    kept[parts[0] + "\t" + parts[1]] = double.Parse(parts[2], System.Globalization.CultureInfo.InvariantCulture);
                }
            return kept;
        }

        static void Keep(string kind, string id, double value, Action<bool> callback)
        {
            Dictionary<string, double> kept = Load();
            string key = kind + "\t" + id;
            if (!kept.ContainsKey(key) || kept[key] < value)
                kept[key] = value;
            var lines = new List<string>();
            foreach (KeyValuePair<string, double> pair in kept)
                lines.Add(pair.Key + "\t" + pair.Value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            File.WriteAllLines(storePath, lines);
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback) { Keep("score", board, score, callback); }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback) { Keep("achievement", achievementID, Math.Min(progress, 100), callback); }

        /// <summary>The player's best score on the board, 0 when there is none.</summary>
        public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
        {
            double best;
            Load().TryGetValue("score\t" + leaderboardId, out best);
            callback(new LeaderboardScoreData { PlayerScore = new Score { value = (long)best } });
        }

        void Print(string kind, string title)
        {
            Console.WriteLine("[" + title + "]");
            foreach (KeyValuePair<string, double> pair in Load())
                if (pair.Key.StartsWith(kind + "\t"))
                    Console.WriteLine("  " + pair.Key.Substring(kind.Length + 1) + ": " + pair.Value + (kind == "achievement" ? "%" : ""));
        }

        public void ShowAchievementsUI() { Print("achievement", "achievements"); }
        public void ShowLeaderboardUI() { Print("score", "leaderboard"); }
    }
}
