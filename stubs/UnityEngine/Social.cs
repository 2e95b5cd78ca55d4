// Stand-in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms). No sign-in
// service is here: Authenticate answers false until a test's own Engine.SignIn().
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        public static ILocalUser localUser { get; } = new LocalUser();

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine(localUser.authenticated ? "Leaderboards shown" : "Leaderboards: not signed in");
        }

        // Keeps what it got while signed in
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (localUser.authenticated)
                Engine.reportedScores.Add(board + ": " + score);
            callback(localUser.authenticated);
        }

        class LocalUser : ILocalUser
        {
            public bool authenticated => Engine.signedIn;

            public void Authenticate(Action<bool> callback)
            {
                callback(authenticated);
            }
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ILeaderboard
    {
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    // Only named by LeaderBoardManager's using directive: Game Center is Apple's and not here
    public class GameCenterPlatform
    {
    }
}
