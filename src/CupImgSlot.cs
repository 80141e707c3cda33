/*
 * Shows or hides a cup slot's lock overlay sprites and its unlock number label, both driven by the
 * one lock flag passed to setData.
 */
using UnityEngine;

public class CupImgSlot : MonoBehaviour {

	[SerializeField]
	private UISprite[] disImgs;
	
	[SerializeField]
	private UISprite cupImg;
	
	[SerializeField]
	private UILabel myUnlockNum;
	
	//보이기
	public void setData (bool isLock, int myLockNum) {
		disImgEnable (isLock);
		myUnlockNum.enabled = isLock;
		// An unlocked slot gets an empty label as well as a hidden one.
		myUnlockNum.text = (isLock)? string.Empty + myLockNum : string.Empty;
	}
	
	//listImg 이미지 보이기
	private void disImgEnable (bool isflag)
	{
		for (int i = 0; i < disImgs.Length; i++) {
			disImgs [i].enabled = isflag;
		}
	}
}
