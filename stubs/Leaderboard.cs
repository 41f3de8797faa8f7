// Stand-in for the score service's LeaderboardManager: keeps the best score reported and prints it. The
// namespace TapticPlugin (haptics) only has to exist for Game_Manager's using.
using System;

namespace AppAdvisory.social
{
    public static class LeaderboardManager
    {
        public static int bestScore;

        public static void ReportScore(int score)
        {
            bestScore = Math.Max(bestScore, score);
            Console.WriteLine("Leaderboard: score " + score + " reported");
        }

        public static void ShowLeaderboardUI() => Console.WriteLine("Leaderboard: best score " + bestScore);
    }
}

namespace TapticPlugin
{
    class Placeholder { }
}
