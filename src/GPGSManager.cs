using UnityEngine;

/// <summary>
/// Google Play Games through Unity's Social API: sign-in, achievements and leaderboards. Sits on
/// the kept "GameManager" object.
/// </summary>
public class GPGSManager : MonoBehaviour {

	public static GPGSManager instance = null;

	// Indexed by Achie.
	static readonly string[] ACHIEVEMENT_IDS = {
		"achievement_standard_l15", "achievement_standard_l30", "achievement_standard_l50", "achievement_standard_l105",
		"achievement_standard_s15", "achievement_standard_s30", "achievement_standard_s50", "achievement_standard_s105" };

	// 0 best score, 1 standard mode's best stage, 2 half mode's, 3 measure mode's.
	static readonly string[] LEADERBOARD_IDS = {
		"leaderboard_best_score", "leaderboard_standard_stage", "leaderboard_half_stage", "leaderboard_measure_stage" };

	public bool bLogin = false;

	void Awake () {
		if (instance == null) {
			instance = this;
		}
	}

	public void LoginGPGS () {
		Social.localUser.Authenticate ((bool success) => {
			bLogin = success;
		});
	}

	public void setAchievements (int achieve) {
		Social.ReportProgress (ACHIEVEMENT_IDS [achieve], 100.0, (bool success) => {
			// Recorded only once the service has it, so a refused report is sent again later.
			if (success) {
				GameDataManager.instance.setAchieveSuccess (achieve);
			}
		});
	}

	public void setScoreLeaderBoard (int board) {
		long score;
		switch (board) {
		case 0: score = GameDataManager.instance.getBestScore (); break;
		case 1: score = GameDataManager.instance.getMyModeAchiveStage ((int)myGameType.pair); break;
		case 2: score = GameDataManager.instance.getMyModeAchiveStage ((int)myGameType.half); break;
		default: score = GameDataManager.instance.getMyModeAchiveStage ((int)myGameType.measure); break;
		}
		Social.ReportScore (score, LEADERBOARD_IDS [board], (bool success) => {
			Debug.Log ("[Water2Glass]ReportScore " + LEADERBOARD_IDS [board] + " : " + success);
		});
	}

	public void showLeaderBoard () {
		Social.ShowLeaderboardUI ();
	}

	public void showAchievements () {
		Social.ShowAchievementsUI ();
	}
}
