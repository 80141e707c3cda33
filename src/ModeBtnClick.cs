/*
 * Shows one mode button's progress and, when clicked, opens the game-start popup for that mode.
 * setData must run first, because it sets the enabled state, the water fill and whether the
 * clear-condition object shows.
 */
using UnityEngine;

public class ModeBtnClick : MonoBehaviour
{
	public int myModeIdx;
	[SerializeField] private GameStartPupManager gamePup;
	[SerializeField] private GameObject ClearCondiObj;
	[SerializeField] private UISprite myWater;
	[SerializeField] private UIButton myBtn;
	public void setData(bool isAble)
	{
		myBtn.isEnabled = isAble;
		myWater.enabled = isAble;
		// The stage is capped at 50 before the float division, so stage 30 gives a fill of 0.6 and
		// stage 80 gives 1.0.
		float achieveVal = (float)(GameDataManager.instance.getMyModeAchiveStage (myModeIdx) > 50 ? 50 : GameDataManager.instance.getMyModeAchiveStage (myModeIdx)) / 50;
		myWater.fillAmount = achieveVal;
		ClearCondiObj.SetActive (!isAble);
	}

	void OnClick()
	{
		GameDataManager.instance.OnClickSoundPlay (3);
		gamePup.setData (myModeIdx);
	}
}
