/*
 * Runs the lobby tutorial popup. Opening it flags the lobby as in a tutorial and registers it as
 * the current popup, and the NextHelp methods slide in the later pages. Closing reverses the base
 * tweens and every page tween, but it is ignored until a page advance has set isNextHelp.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutoPupManager : PopupUtil
{
	public static TutoPupManager instance = null;
	[SerializeField] private TweenPosition myTS_2;
	[SerializeField] private TweenPosition myTS_3;
	[SerializeField] private TweenPosition myTS_4;
	public bool isNextHelp;

	void Awake()
	{
		if(instance == null)
		{
			instance = this;
		}
	}

	public override void CallPopup()
	{
		base.CallPopup ();
		LobbyManager.instance.isTuto = true;
		LobbyManager.instance.myPopup = this;
	}

	public void CallPopup_All()
	{
		GameDataManager.instance.OnClickSoundPlay (3);
		CallPopup ();
	}

	public override void ClosePopup()
	{
		// On the first page isNextHelp is false, so a close does nothing; the flag is cleared
		// again once the popup closes.
		if (isNextHelp == true) {
			base.ClosePopup ();
			myTS_2.PlayReverse ();
			myTS_3.PlayReverse ();
			myTS_4.PlayReverse ();
			isNextHelp = false;
			GameDataManager.instance.OnClickSoundPlay (3);
		}
	}

	public void NextHelp()
	{
		isNextHelp = true;
		myTS_2.PlayForward ();
		GameDataManager.instance.OnClickSoundPlay (3);
	}

	public void NextHelp2()
	{
		isNextHelp = true;
		myTS_3.PlayForward ();
		GameDataManager.instance.OnClickSoundPlay (3);
	}

	public void NextHelp3()
	{
		isNextHelp = true;
		myTS_4.PlayForward ();
		GameDataManager.instance.OnClickSoundPlay (3);
	}
}
