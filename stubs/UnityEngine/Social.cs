// Stand-in for Unity's Social API over Game Center (a sign-in service, not to be had here): a
// local player signs in at once, reported scores and progress are kept per board and achievement,
// and the native screens are replaced by printing what is kept.
using System;
using System.Collections.Generic;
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
    }

    internal class LocalUser : ILocalUser
    {
        public string userName { get; private set; }
        public string id { get; private set; }
        public bool authenticated { get; private set; }

        public bool underage
        {
            // Always false in this stub, not taken from the player's account.
            get { return false; }
        }

        /// <summary>
        /// Sign-in here cannot fail: it always sets the fixed name and id shown and reports true.
        /// Unity asks Game Center, which can refuse.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            userName = "Local Player";
            id = "local-0";
            callback(true);
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        private static readonly ILocalUser s_LocalUser = new LocalUser();
        private static readonly SortedDictionary<string, long> s_Scores = new SortedDictionary<string, long>();
        private static readonly SortedDictionary<string, double> s_Progress = new SortedDictionary<string, double>();

        public static ILocalUser localUser
        {
            get { return s_LocalUser; }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            // Nothing is sent, and the callback always gets true. A later score for the same board
            // overwrites the one kept.
            s_Scores[board] = score;
            callback(true);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            s_Progress[achievementID] = progress;
            callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("Leaderboards:");
            foreach (KeyValuePair<string, long> score in s_Scores)
            {
                Console.WriteLine("  " + score.Key + ": " + score.Value);
            }
        }

        public static void ShowAchievementsUI()
        {
            Console.WriteLine("Achievements:");
            foreach (KeyValuePair<string, double> progress in s_Progress)
            {
                Console.WriteLine("  " + progress.Key + ": " + progress.Value);
            }
        }
    }
}
