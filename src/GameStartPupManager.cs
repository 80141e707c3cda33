using UnityEngine;

/// <summary>
/// The lobby's game-start popup: shows the chosen mode's title, starts that mode, or starts it with
/// Perfect-Up after a rewarded ad.
/// </summary>
public class GameStartPupManager : PopupUtil {

	// Indexed by mode: 0 half, 1 standard, 2 measure.
	[SerializeField] private UILabel[] modeTitles;

	private int curMode;

	public void setData (int modeIdx) {
		curMode = modeIdx;
		for (int i = 0; i < modeTitles.Length; i++) {
			modeTitles [i].enabled = (i == modeIdx);
		}
		CallPopup ();
		LobbyManager.instance.myPopup = this;
	}

	public void StartBtnClick () {
		GameDataManager.instance.OnClickSoundPlay (3);
		GameDataManager.instance.StartGame (curMode);
	}

	public void PerfectUpBtnClick () {
		GameDataManager.instance.OnClickSoundPlay (3);
		// AdsManager starts curMode with Perfect-Up once the video closes.
		AdsManager.instance.curMode = curMode;
		AdsManager.instance.myAdsType = adsType.perfectUp;
		AdsManager.instance.ShowRewardedAd ();
	}
}
