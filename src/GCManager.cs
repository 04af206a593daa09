using UnityEngine;

/// <summary>
/// The leaderboard and achievements, through Unity's Social API.
/// </summary>
public class GCManager : MonoBehaviour {

	public void PostScoreLeaderBoardScoreID (string score) {
		Social.ReportScore (long.Parse (score), CentralConstants.leaderboardId, success => {});
	}

	public void UnlockAchivement (string id) {
		Social.ReportProgress (id, 100.0, success => {});
	}

	public void ShowAchivements () {
		Social.ShowAchievementsUI ();
	}

	public void ShowLeaderboards () {
		Social.ShowLeaderboardUI ();
	}
}
