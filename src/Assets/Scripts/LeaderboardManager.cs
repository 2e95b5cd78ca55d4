using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using GooglePlayGames;

//Reports scores to the leader boards
public class LeaderBoardManager : MonoBehaviour {
    ILeaderboard timedLeaderBoard;
    ILeaderboard dailyChallengeLeaderBoard;
    ILeaderboard endlessLeaderBoard;
    // Use this for initialization
    void Start () {


        // Activate must come before Authenticate so that Social calls go through Google Play
        // Games. The sign-in result is ignored.
        GooglePlayGames.PlayGamesPlatform.Activate();
        if (!Social.localUser.authenticated)
            Social.localUser.Authenticate((bool succsess) =>
            {
            });
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// A score reported while signed out is dropped, and the report result is ignored. The caller
    /// in App also checks sign-in first.
    /// </summary>
    public void AddScore(int score, string leaderBoard)
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(score, leaderBoard, sucesses => { });

        }
    }
}
