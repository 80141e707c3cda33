/*
 * A yes/no popup that halts game time while open; setPopupData sets its message and the action Yes
 * performs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CommonPupManager : PopupUtil {
	public static CommonPupManager instance;

	[SerializeField]
	private UILabel[] popDataLabel;
	public myUseType useType = new myUseType();
	// Use this for initialization

	void Awake(){
		if (instance == null) {
			instance = this;
		}
	}

	public override void CallPopup(){
		base.CallPopup ();

		// A timeScale of 0 stops time-scaled updates until ClosePopup sets it back to 1, and both
		// buttons end by closing.
		Time.timeScale = 0;
	}

	public void setPopupData(string ContentTxt, int useIdx){
		popDataLabel [0].text = ContentTxt;
		useType = (myUseType)useIdx;
	}
	
	public override void ClosePopup () {
		base.ClosePopup ();
		Time.timeScale = 1;	
	}

	public void YesBtnClick(){
		GameDataManager.instance.OnClickSoundPlay (3);
		switch(useType){
		case myUseType.pausePup: //pause_Pup 게임 나가기
			// Scene index 0 counts as the lobby, where Yes quits the app.
			if(SceneManager.GetActiveScene().buildIndex == 0)
			{//로비일시
				Application.Quit();
			}
			else
			{//인게임일시
				ResultPupManager.instance.GoLobby();
			}
			break;

		case myUseType.ApplyPup: //Apply_Pup
			break;




		}
		ClosePopup ();

	}
	
	public void NoBtnClick(){
		GameDataManager.instance.OnClickSoundPlay (3);
		ClosePopup ();
	}

}
