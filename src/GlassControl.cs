/*
 * Sets up one glass for each round in the pair, half and measure game types, picking a glass
 * index, a scale and a save line from GameDataManager lists, then animates its water fill. SetData
 * reads the start game type and hands off to one mode setup method, which sets glassID, isTarget,
 * myFullNum and mySaveNum. The fill methods then step curNum through chained Invoke calls until it
 * passes checkNum. glassImgs holds the empty sprite at 0, the filled sprite at 1 whose fillAmount
 * is curNum / myFullNum, and the line sprite at 2. The effect methods turn a result string into a
 * flag for NextstageGoORLobbyGo, and resetData clears the fill and the overflow images between
 * rounds.
 */
using UnityEngine;

public class GlassControl : MonoBehaviour {

	[SerializeField]
	public UISprite[] glassImgs;
	[SerializeField]
	private UISprite[] OverCapImgs;
	
	/// <summary>
	/// Step count for a full glass; every fill update divides curNum by it.
	/// </summary>
	public int myFullNum = 0;
	/// <summary>
	/// Step count at the save line, passed to GameOverCheck; it stays 0 except on a target pair
	/// glass.
	/// </summary>
	public int mySaveNum = 0;
	/// <summary>
	/// Current fill step; each fill tick raises it by one and each WaterImgEmpty tick lowers it by
	/// one.
	/// </summary>
	public int curNum = 0;
	/// <summary>
	/// Last step a fill chain runs to; filling stops once curNum goes past it.
	/// </summary>
	public int checkNum = 0;
	/// <summary>
	/// Added to the player's state for this mode to size the random glass pick in pair and half
	/// modes; measure mode uses the next field instead.
	/// </summary>
	public int glassDefaultIdx = 5;
	public int MeasureModeGlassDefaultIdx = 3;
	public myGameType myType;
	
	/// <summary>
	/// First delay of a target fill when result is false; waterFillSpeed is the delay between later
	/// ticks and is also used for emptying.
	/// </summary>
	public float waterSpeed = 0.0f;
	public float waterFillSpeed = 0.0f;
	/// <summary>
	/// Only a target glass fills on its own through Invoke; a non-target glass moves one step per
	/// call.
	/// </summary>
	public bool isTarget = false;
	/// <summary>
	/// Index into the per-glass lists; IDs 3, 4 and 5 choose the overflow images and the isOverride
	/// flag sent to GameOverCheck.
	/// </summary>
	public int glassID = 0;

	/// <summary>
	/// One collider object for each measure glass index; only the chosen one is left active.
	/// </summary>
	public GameObject[] MeasureModeColliderList;

	public GameObject[] MeasureModeObjList; //측정시 필요한 오브젝트 리스트
	public GameObject MeasureModeObj;		//측정시 필요한 오브젝트

	/// <summary>
	/// Tween that moves the line sprite; EnableLineTp sets its target and restarts it.
	/// </summary>
	[SerializeField]
	private TweenPosition LineTp;
	public GameObject MeasureModeObjBack;

	public UISprite sp_Hint;

	//설정 데이터
	public void SetData(bool flag = true) {
		// Speeds are reread on every SetData, so changes in GameDataManager take effect from the
		// next round.
		waterSpeed = GameDataManager.instance.waterspeed;
		waterFillSpeed = GameDataManager.instance.waterfillspeed;

		GameController.instance.refreshCombo ();
		// dIdx is drawn from the wMaxNumList count; it is passed to the pair and half setup, and
		// the water height code below also uses it.
		int dIdx = GameDataManager.instance.getRandomIdx (GameDataManager.instance.wMaxNumList.Count);
			
		// The switch has no default, so any other game type leaves the fields from the previous
		// round as they are.
		myType = GameDataManager.instance.startGameType;

		switch(myType)
		{
			case myGameType.half :                   //배합 모드 시
					HalfModeSetData(dIdx, flag);
					MeasureModeObjBack.SetActive(false);
					break;
			case myGameType.pair : PairModeSetData(dIdx, flag);   //기본 모드시
					MeasureModeObjBack.SetActive(false);
					break;

			case myGameType.measure :                //측정 모드시
					MeasureModeSetData(flag);
					MeasureModeObjBack.SetActive(true);
					break;

		}

		// Water height and position are set only for half and measure; pair skips this block.
		if (myType != myGameType.pair) 
		{
			// dIdx is bounded by wMaxNumList, which can be longer than wSizeNumList, so an index
			// out of range falls back to 0.
			if (dIdx >= GameDataManager.instance.wSizeNumList.Count)
				dIdx = 0;
			
			if(myType == myGameType.half)
			{
				// Half mode sets the height flag for IDs 3 to 5, and glass 6 alone changes the
				// water position.
				bool ishigh = ((glassID == 3 || glassID == 4 || glassID == 5))? true:false;
				GameController.instance.WaterImgHeight(dIdx,ishigh);
				
				GameController.instance.WaterSetPosChange((glassID == 6));
			}
			else
			{
				// Measure mode sets the height flag only for ID 3.
				bool ishigh = (glassID == 3)? true:false;
				GameController.instance.WaterImgHeight(dIdx,ishigh);
				
				GameController.instance.WaterSetPosChange((glassID == 6));
			}

		}
	}
	
	//짝꿍 맞추기에서 설정값
	private void PairModeSetData(int dIdx, bool flag = true)
	{
		
		int gdIdx = 0;
		
		GameController.instance.refreshCombo ();
		
		// State 0 passes 0 to getRandomIdx; otherwise the bound is glassDefaultIdx plus the state,
		// so state 2 passes 7.
		if (GameDataManager.instance.getMyState ((int)myGameType.pair) == 0) {
			gdIdx = GameDataManager.instance.getRandomIdx (GameDataManager.instance.getMyState ((int)myGameType.pair));
		} else {
			gdIdx = GameDataManager.instance.getRandomIdx (glassDefaultIdx + GameDataManager.instance.getMyState ((int)myGameType.pair));
		}
		
		// curGlassNum is stored before the remap below, so it can read 11 while glassID is 0;
		// EnableLineTp indexes halfModeLineY with this value.
		GameDataManager.instance.curGlassNum = gdIdx;
		
		if (gdIdx == 11) {
			gdIdx = 0;
		}

		//저장라인 가져오기
		int sIdx = GameDataManager.instance.getRandomIdx (11);
		int saveLn = 2;
		if(sIdx == 0)
		{
			saveLn = 0;
		}else if(sIdx == 1 || sIdx == 2)
		{
			saveLn = 1;
		}else
		{
			saveLn = Random.Range (3, GameDataManager.instance.standardModeSaveNumList.Count);
		}

		// The scale index is also stored in curGlassScale for other readers.
		int newSIdx = GameDataManager.instance.getRandomIdx (GameDataManager.instance.GlassScaleList.Count);
		GameDataManager.instance.curGlassScale = newSIdx;
				
		glassID = gdIdx;
		// The flag decides the branch: a target glass gets the random glass, save line and scale,
		// while a non-target glass uses image 0 at a fixed place with 150 steps.
		isTarget = flag;
		
		if (isTarget) {
			
			SetGlassImgs (gdIdx);
 
			myFullNum = GameDataManager.instance.wMaxNumList [gdIdx];
						
			//저장라인 비율컨버팅
			mySaveNum = System.Convert.ToInt32(myFullNum * (GameDataManager.instance.standardModeSaveNumList[saveLn]/100.0f));
			
			//저장 라인 Y위치 변경
			float nHeight = gameObject.GetComponent<UISprite> ().height;
			// rHeight is the part above the save line; with a save value of 60 and a sprite height
			// of 200, rHeight is 0.4 and nY is -80.
			float rHeight = 1 - GameDataManager.instance.standardModeSaveNumList[saveLn]/100.0f;
			float nY = nHeight * rHeight * -1;

			// For glasses 3 to 5 the offset is halved, so -80 becomes -40.
			if(glassID == 3 || glassID == 4 || glassID == 5)
			{
				nY = nY / 2;
			}

			// The line takes the width of the empty sprite; SetGlassImgs has just resized it to
			// the new sprite.
			glassImgs[2].width = glassImgs[0].width;
			glassImgs[2].gameObject.transform.localPosition = new Vector3 (0.0f, nY, 0.0f);

			//Scale 값에 따라서 설정값 변경
			float newScale = GameDataManager.instance.GlassScaleList[newSIdx];
			
			float newYPos = GameDataManager.instance.GlassYPosList[newSIdx];
			
			// Only the Y changes; X is kept from the current position.
			Vector3 temp = gameObject.transform.localPosition;
			
			gameObject.transform.localScale = new Vector3(newScale,newScale,1);
			gameObject.transform.localPosition = new Vector3(temp.x, newYPos, 0);

			
			// Each scale index shrinks both counts and enlarges the line sprite; at index 1,
			// myFullNum 100 and mySaveNum 60 become 85 and 51. An index above 2 leaves both counts
			// unscaled.
			if(newSIdx == 0)
			{
				myFullNum = System.Convert.ToInt32(myFullNum * 0.95f);
				mySaveNum = System.Convert.ToInt32(mySaveNum * 0.95f);

				glassImgs[2].gameObject.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
			}
			else if(newSIdx == 1)
			{
				myFullNum = System.Convert.ToInt32(myFullNum * 0.85f);
				mySaveNum = System.Convert.ToInt32(mySaveNum * 0.85f);
				
				glassImgs[2].gameObject.transform.localScale = new Vector3 (1.2f, 1.2f, 1.0f);
			}
			else if(newSIdx == 2)
			{
				myFullNum = System.Convert.ToInt32(myFullNum * 0.75f);
				mySaveNum = System.Convert.ToInt32(mySaveNum * 0.75f);
				
				glassImgs[2].gameObject.transform.localScale = new Vector3 (1.35f, 1.35f, 1.0f);
			}
			
		} else {
			
			SetGlassImgs (0);
			
			//Scale 값에 따라서 설정값 변경
			gameObject.transform.localPosition = new Vector3(-138, 4, 0);
			gameObject.transform.localScale = new Vector3(1.25f,1.25f,1);
			
			//물 채우는 양
			myFullNum = 150;
			// A non-target glass has no save line, so its save count is 0.
			mySaveNum = 0;
		}

		// The line is shown only on the target glass.
		glassImgs [2].enabled = isTarget;
	
		
	}
	
	//배합에서 세팅값
	private void HalfModeSetData(int dIdx, bool flag = true)
	{
		
		GameController.instance.refreshCombo ();

		int gdIdx = 0;
		// Same bound rule as pair mode, using the half-mode state.
		if (GameDataManager.instance.getMyState ((int)myGameType.half) == 0) {
			gdIdx = GameDataManager.instance.getRandomIdx (GameDataManager.instance.getMyState ((int)myGameType.half));
		} else {
			gdIdx = GameDataManager.instance.getRandomIdx (glassDefaultIdx + GameDataManager.instance.getMyState ((int)myGameType.half));
		}

		// IDs 18 and 12 fall back to glass 0; unlike pair mode, curGlassNum is stored after this
		// remap.
		if (gdIdx == 18 || gdIdx == 12) {
			gdIdx = 0;
		}
		
		GameDataManager.instance.curGlassNum = gdIdx;

		glassID = gdIdx;

		string plainGlassImg = string.Empty;
		string fullGlassImg = string.Empty;

		// A half-mode glass is never a target, so it advances one step for each playFillWater
		// call.
		isTarget = false;
		plainGlassImg = GameDataManager.instance.glassImgList [gdIdx];					//빈컵 이미지 가져오기
		fullGlassImg = GameDataManager.instance.glassFullImgList [gdIdx];				//물채운컵 이미지 가져오기
		myFullNum = GameDataManager.instance.halfModeMaxList[gdIdx];			//물채우는 수
		mySaveNum = 0;
		
		// Passing the names directly means SetGlassImgs skips its own list lookup.
		SetGlassImgs (gdIdx, plainGlassImg, fullGlassImg);
		
		// The integer Random.Range excludes its upper bound, so every index of
		// halfModeGlassScaleList can be drawn.
		int newSIdx = Random.Range (0, GameDataManager.instance.halfModeGlassScaleList.Count);
		GameDataManager.instance.curGlassScale = newSIdx;
		
		// Forces scale index 3, so halfModeGlassScaleList needs at least four entries.
		if (gdIdx == 12 || gdIdx == 13 || gdIdx == 13) {
			newSIdx = 3;
		}
		
		//Scale 값에 따라서 설정값 변경
		float newScale = GameDataManager.instance.halfModeGlassScaleList[newSIdx];
		
		float newYPos = GameDataManager.instance.halfModeGlassYPosList[newSIdx];

		Vector3 temp = gameObject.transform.localPosition;

		gameObject.transform.localScale = new Vector3(newScale,newScale,0);
		gameObject.transform.localPosition = new Vector3(temp.x, newYPos, 0);

		// Here the line width comes from the filled sprite; the other modes use the empty sprite.
		glassImgs [2].width = glassImgs [1].width;
		// Line visibility follows the flag passed in, not isTarget.
		glassImgs [2].enabled = flag;
		
		
		// Indexes 0 to 2 use the same line scale steps as pair mode, and index 3 squashes the line
		// to 0.8 of its height.
		if(newSIdx == 0)
		{
			glassImgs[2].gameObject.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
		}else if(newSIdx == 1)
		{
			glassImgs[2].gameObject.transform.localScale = new Vector3 (1.2f, 1.2f, 1.0f);
		}else if(newSIdx == 2)
		{
			glassImgs[2].gameObject.transform.localScale = new Vector3 (1.35f, 1.35f, 1.0f);
		}
		else if(newSIdx == 3)
		{
			glassImgs[2].gameObject.transform.localScale = new Vector3 (1.0f, 0.8f, 1.0f);
		}

			
	}

	private void MeasureModeSetData(bool flag = true)
	{
		GameController.instance.refreshCombo ();

		MeasureModeObjBack.SetActive (true);

		int gdIdx = 0;

		// sNum picks a save percentage; its value is stored as a fraction in MeasureModeLineFill
		// and its index in MeasureModeLinePos.
		int sNum = Random.Range(0,GameDataManager.instance.MeasureModeSaveNumList.Count);
		GameDataManager.instance.MeasureModeLineFill = GameDataManager.instance.MeasureModeSaveNumList [sNum] / 100.0f;

		// Same bound rule as the other modes, but based on MeasureModeGlassDefaultIdx.
		if (GameDataManager.instance.getMyState ((int)myGameType.measure) == 0) {
			gdIdx = GameDataManager.instance.getRandomIdx (GameDataManager.instance.getMyState ((int)myGameType.measure));
		} else {
			gdIdx = GameDataManager.instance.getRandomIdx (MeasureModeGlassDefaultIdx + GameDataManager.instance.getMyState ((int)myGameType.measure));
		}
		
		// IDs 3 and 7 fall back to glass 0.
		if (gdIdx == 3 || gdIdx == 7) {
			gdIdx = 0;
		}

		int gsIdx = GameDataManager.instance.getRandomIdx (GameDataManager.instance.MeasureModeGlassScaleList.Count);
		GameDataManager.instance.curGlassScale = gsIdx;
		
		GameDataManager.instance.MeasureModeLinePos = sNum; 

		glassID = gdIdx;
		
		isTarget = false;
		
		myFullNum = GameDataManager.instance.MeasureModeMaxList [gdIdx];			
		mySaveNum = 0;
		
		// This also enables the collider that matches the chosen glass.
		SetMeasureModeGlassImgs (gdIdx);

		// It has to run after curGlassScale is set above, because the range of object sizes
		// depends on it.
		SetMeasureModeObjImgs ();

		float newScale = GameDataManager.instance.MeasureModeGlassScaleList [gsIdx];
		
		float newYPos = GameDataManager.instance.MeasureModeGlassYPosList [gsIdx];
		
		Vector3 temp = gameObject.transform.localPosition;
		
		gameObject.transform.localScale = new Vector3 (newScale, newScale, 0);
		gameObject.transform.localPosition = new Vector3 (temp.x, newYPos, 0);

		// The same line offset math as pair mode, with no halving for tall glasses and a 0.1
		// nudge.
		float nHeight = gameObject.GetComponent<UISprite> ().height;
		float rHeight = 1 - GameDataManager.instance.MeasureModeSaveNumList [sNum] / 100.0f;
		float nY = nHeight * rHeight * -1;

		// When PerfactUpFlag is set the line grows from 5 to 12 pixels thick.
		if (GameDataManager.instance.PerfactUpFlag) {
			glassImgs [2].height = 12;  
		} else {
			glassImgs [2].height = 5;
		}
		glassImgs [2].width = glassImgs [0].width;
		glassImgs [2].gameObject.transform.localPosition = new Vector3 (0.0f, nY + 0.1f, 0.0f);
		glassImgs [2].enabled = true;

		// These steps run the other way from the other modes: index 0 gets the largest line scale.
		if (gsIdx == 0) {
			glassImgs [2].gameObject.transform.localScale = new Vector3 (1.35f, 1.35f, 1.0f);
		} else if (gsIdx == 1) {
			glassImgs [2].gameObject.transform.localScale = new Vector3 (1.2f, 1.2f, 1.0f);
		} else if (gsIdx == 2) {
			glassImgs [2].gameObject.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
		} else if (gsIdx == 3) {
			glassImgs [2].gameObject.transform.localScale = new Vector3 (1.0f, 0.8f, 1.0f);
		}		

	}
	
	//글라이 이미지 관련
	private void SetGlassImgs (int gIdx, string gImg = "", string gfImg = "") {
		// Only gfImg is checked: when it is empty both names come from the lists at gIdx, and when
		// it is set both given names are used.
		if (string.IsNullOrEmpty (gfImg)) {
			glassImgs [0].spriteName = GameDataManager.instance.glassImgList [gIdx];					//빈컵 이미지 가져오기
			glassImgs [1].spriteName = GameDataManager.instance.glassFullImgList [gIdx];					//물채운컵 이미지 가져오기
		} else {
			glassImgs [0].spriteName = gImg;					//빈컵 이미지 가져오기
			glassImgs [1].spriteName = gfImg;					//물채운컵 이미지 가져오기
		}

		// MakePixelPerfect resizes each widget to its sprite, so later code that copies widths has
		// to run after this call.
		glassImgs [0].MakePixelPerfect ();
		glassImgs [1].MakePixelPerfect ();


	}

	private void SetMeasureModeGlassImgs (int gIdx, string gImg = "", string gfImg = "") {
		if (string.IsNullOrEmpty (gfImg)) {
			glassImgs [0].spriteName = GameDataManager.instance.MeasureModeglassImgList [gIdx];					//빈컵 이미지 가져오기
			glassImgs [1].spriteName = GameDataManager.instance.MeasureModeglassFullImgList [gIdx];					//물채운컵 이미지 가져오기

			// Every collider is turned off first so that only the one at gIdx stays active.
			for (int i = 0; i < MeasureModeColliderList.Length; i++) {
				MeasureModeColliderList [i].SetActive (false);
			}
			MeasureModeColliderList [gIdx].SetActive (true);
		} else {
			glassImgs [0].spriteName = gImg;					//빈컵 이미지 가져오기
			glassImgs [1].spriteName = gfImg;					//물채운컵 이미지 가져오기
		}

		glassImgs [0].MakePixelPerfect ();
		glassImgs [1].MakePixelPerfect ();
	}
	//오브젝트 이미지 관련
	private void SetMeasureModeObjImgs () {

		// The old object is hidden before MeasureModeObj is pointed at a newly picked one.
		MeasureModeObj.SetActive(false);

		int oIdx = Random.Range (0, MeasureModeObjList.Length);
		int newSIdx = Random.Range (0, 3);

		// Glass scales 0 to 2 limit the object size to index 0 or 1; scale 3, or any other value,
		// keeps the range 0 to 2.
		if(GameDataManager.instance.curGlassScale == 0)
		{
			newSIdx = Random.Range (0, 2);
		}
		else if(GameDataManager.instance.curGlassScale == 1)
		{
			newSIdx = Random.Range (0, 2);
		}
		else if(GameDataManager.instance.curGlassScale == 2)
		{
			newSIdx = Random.Range (0, 2);
		}
		else if(GameDataManager.instance.curGlassScale == 3)
		{
			newSIdx = Random.Range (0, 3);
		}


		// This weight index later sets the delay between measure-mode fill ticks.
		GameDataManager.instance.MeasureModeObjWeight = newSIdx;

		MeasureModeObj = MeasureModeObjList [oIdx];
		// Marking it kinematic keeps physics forces from moving it while it is placed at its fixed
		// start position.
		MeasureModeObj.GetComponent<Rigidbody2D> ().isKinematic = true;
		MeasureModeObj.GetComponent<UITexture> ().depth = 1;
		MeasureModeObj.GetComponent<UITexture> ().width = GameDataManager.instance.MeasureModeObjScaleList[newSIdx];
		MeasureModeObj.GetComponent<UITexture> ().height = GameDataManager.instance.MeasureModeObjScaleList[newSIdx];
		MeasureModeObj.transform.localPosition = new Vector3 (20, 160 ,0);
		MeasureModeObj.SetActive (true);
	}

	//물채우기
	public void playFillWater(int cNum = 0, bool result = false)
	{
		checkNum = cNum;

		// A target glass starts an Invoke chain, with waterFillSpeed as the first delay when
		// result is true and waterSpeed when it is false.
		if (isTarget) {
			if(result)
			{
				Invoke ("WaterImgFill", waterFillSpeed);
			}else
			{
				Invoke ("WaterImgFill", waterSpeed);
			}
		} else {
			// fillAmount uses the value before the increment: with curNum 30 and myFullNum 150 it
			// shows 0.2, then curNum becomes 31.
			glassImgs[1].fillAmount = (float)curNum / myFullNum;
			curNum = curNum+1;
		}
	}

	public void playFillWaterMeasureMode(int cNum = 0, bool result = false)
	{
		checkNum = cNum;

		if (isTarget) {
			if(result)
			{
				// The delay comes from the weight list at the index chosen in
				// SetMeasureModeObjImgs.
				Invoke ("WaterImgFillMeasureMode", GameDataManager.instance.MeasureModeObjWeightList[GameDataManager.instance.MeasureModeObjWeight]);
			}else
			{
				Invoke ("WaterImgFillMeasureMode", GameDataManager.instance.MeasureModeObjWeightList[GameDataManager.instance.MeasureModeObjWeight]);
			}
		} else {
			glassImgs[1].fillAmount = (float)curNum / myFullNum;
			curNum = curNum+1;
		}
	}

	private void WaterImgFillMeasureMode()
	{
		// Cancelling first leaves only one pending chain, even if a fill was started twice.
		CancelInvoke ("WaterImgFillMeasureMode");

		glassImgs[1].fillAmount = (float)curNum / myFullNum;
		curNum = curNum+ 1;

		// The chain runs while curNum is no more than checkNum; with checkNum 5 and a start at 0,
		// it shows steps 0 to 5 and stops with curNum at 6.
		if(curNum <= checkNum)
		{
			Invoke ("WaterImgFillMeasureMode", GameDataManager.instance.MeasureModeObjWeightList[GameDataManager.instance.MeasureModeObjWeight]);
		}else
		{

			// Only a pair glass reports to GameOverCheck when the chain ends.
			if (myType == myGameType.pair)
			{
				bool isOverride = ((glassID == 3 || glassID == 4 || glassID == 5))? true:false;
				GameController.instance.GameOverCheck (curNum, myFullNum, mySaveNum, isOverride);
			}
		}
	}

	//물버리기
	public void WaterImgEmpty()
	{
		// Each tick lowers curNum by one and reschedules while it is above zero; the fill is
		// updated after the decrement, so it ends at 0.
		CancelInvoke ("WaterImgEmpty");
		
		if (curNum > 0) {
			Invoke ("WaterImgEmpty", waterFillSpeed);
			curNum = curNum - 1;
		}
		
		glassImgs[1].fillAmount = (float)curNum / myFullNum;
	}

	//물채우기 공용메소드
	private void WaterImgFill()
	{
		CancelInvoke ("WaterImgFill");
		
		glassImgs[1].fillAmount = (float)curNum / myFullNum;
		curNum = curNum+ 1;

		// Overflow means more than two steps past full; with myFullNum 100 it fires at curNum 103.
		if (myFullNum - curNum < -2)
		{
			isMissImgShow ();

			// In pair mode an overflow reports and ends the chain; other modes show the overflow
			// images and keep going until checkNum.
			if(myType == myGameType.pair)
			{
				bool isOverride = ((glassID == 3 || glassID == 4 || glassID == 5))? true:false;
				GameController.instance.GameOverCheck (curNum, myFullNum, mySaveNum, isOverride);
				return;
			}
		}

		if(curNum <= checkNum)
		{
			Invoke ("WaterImgFill", waterFillSpeed);
		}else
		{
			if (myType == myGameType.pair)
			{
				bool isOverride = ((glassID == 3 || glassID == 4 || glassID == 5))? true:false;

				GameController.instance.GameOverCheck (curNum, myFullNum, mySaveNum, isOverride);
			}
		}
	}

	public void EnableLineTp(bool isPlay)
	{
		// The thickness rule matches MeasureModeSetData.
		glassImgs [2].enabled = isPlay;
		if (GameDataManager.instance.PerfactUpFlag) {
			glassImgs [2].height = 12;
		} else {
			glassImgs [2].height = 5;
		}
		// The tween goes to a per-glass Y taken from halfModeLineY via curGlassNum, not glassID.
		LineTp.to = new Vector3(0, GameDataManager.instance.halfModeLineY[GameDataManager.instance.curGlassNum], 0);

		// Resetting before PlayForward makes each call replay the tween from its start.
		LineTp.ResetToBeginning();
		LineTp.PlayForward();
	}


	//기존 물채워지 예정 게이지 리셋
	public void resetData ()
	{
		// Only fill and overflow state are cleared; glass, scale and line setup stay until the
		// next SetData.
		curNum = 0;
		glassImgs[1].fillAmount = 0.0f;
		for (int i = 0; i < OverCapImgs.Length; i++) {
			OverCapImgs [i].enabled = false;
		}
	}

	public void HalfModeEffect (string ret) {

		// Good, Great and Perfect give true; Miss and any other string give false.
		bool flag = false;

		switch (ret) {
			case "Good":
			case "Great":
			case "Perfect":
				flag = true;
				break;
			case "Miss":
				break;
		}

		GameController.instance.NextstageGoORLobbyGo (flag);
	}

	public void MeasureModeEffect (string ret) {
		
		bool flag = false;
		
		switch (ret) {
		case "Good":
		case "Great":
		case "Perfect":
			flag = true;
			break;
		case "Miss":
			// Measure overflow images show only when the filled sprite has reached full.
			if (glassImgs[1].fillAmount >= 1) {
				isMissImgShowMeasureMode ();
			}
			break;
		}
		
		GameController.instance.NextstageGoORLobbyGo (flag);
	}
	
	
	public void PairModeEffect (string ret) {
		
		bool flag = false;
		
		switch (ret) {
		case "Good":
		case "Great":
		case "Perfect":
			flag = true;
			break;
		case "Miss":
			// Pair overflow images show only on the target glass, and only when checkNum is above
			// myFullNum.
			if (isTarget && myFullNum < checkNum) {
				isMissImgShow ();
			}
			break;
		}
		
		GameController.instance.NextstageGoORLobbyGo (flag);
	}


	//MissImg 표현하기
	private void isMissImgShow ()
	{
		// Slot 0 is always shown; glasses 2, 7, 8 and 9 add slot 3, and other glasses add slot 1
		// for IDs 3 to 5 or slot 2 for the rest.
		bool isOverride = ((glassID == 3 || glassID == 4 || glassID == 5))? true:false;
		bool isPairOne = (glassID == 2 || glassID == 7 || glassID == 8 || glassID == 9)? true:false;

		OverCapImgs [0].enabled = true;

		// Glass 18 moves all four images to X 83 and other glasses move them to X 0; Y and Z stay
		// the same.
		if (glassID == 18) 
		{
			OverCapImgs [0].transform.localPosition = new Vector3 (83, OverCapImgs [0].transform.localPosition.y,OverCapImgs [0].transform.localPosition.z);
			OverCapImgs [1].transform.localPosition = new Vector3 (83, OverCapImgs [1].transform.localPosition.y,OverCapImgs [1].transform.localPosition.z);
			OverCapImgs [2].transform.localPosition = new Vector3 (83, OverCapImgs [2].transform.localPosition.y,OverCapImgs [2].transform.localPosition.z);
			OverCapImgs [3].transform.localPosition = new Vector3 (83, OverCapImgs [3].transform.localPosition.y,OverCapImgs [3].transform.localPosition.z);
		} 
		else 
		{
			OverCapImgs [0].transform.localPosition = new Vector3 (0, OverCapImgs [0].transform.localPosition.y,OverCapImgs [0].transform.localPosition.z);
			OverCapImgs [1].transform.localPosition = new Vector3 (0, OverCapImgs [1].transform.localPosition.y,OverCapImgs [1].transform.localPosition.z);
			OverCapImgs [2].transform.localPosition = new Vector3 (0, OverCapImgs [2].transform.localPosition.y,OverCapImgs [2].transform.localPosition.z);
			OverCapImgs [3].transform.localPosition = new Vector3 (0, OverCapImgs [3].transform.localPosition.y,OverCapImgs [3].transform.localPosition.z);
		}
		
		if(isPairOne)
		{
			// Widths come from standardModeOverWaterWidthList at glassID; slots are only turned on
			// here, and resetData turns them off.
			OverCapImgs [0].width = GameDataManager.instance.standardModeOverWaterWidthList[glassID];
			OverCapImgs [3].width = GameDataManager.instance.standardModeOverWaterWidthList[glassID];
			OverCapImgs [3].enabled = isPairOne;
		}
		else
		{
			OverCapImgs [0].width = GameDataManager.instance.standardModeOverWaterWidthList[glassID];
			OverCapImgs [1].width = GameDataManager.instance.standardModeOverWaterWidthList[glassID];
			OverCapImgs [2].width = GameDataManager.instance.standardModeOverWaterWidthList[glassID];
			
			OverCapImgs [1].enabled = (isOverride) ? true : false;
			OverCapImgs [2].enabled = (isOverride) ? false : true;
		}
	}

	private void isMissImgShowMeasureMode ()
	{
		bool isOverride = ((glassID == 3 || glassID == 4 || glassID == 5))? true:false;
		// In measure mode only glass 2 uses slot 3, and the images keep their current X position.
		bool isPairOne = (glassID == 2);
		
		OverCapImgs [0].enabled = true;

		if(isPairOne)
		{
			OverCapImgs [0].width = GameDataManager.instance.MeasureModeOverWaterWidthList[glassID];
			OverCapImgs [3].width = GameDataManager.instance.MeasureModeOverWaterWidthList[glassID];
			OverCapImgs [3].enabled = isPairOne;
		}
		else
		{
			OverCapImgs [0].width = GameDataManager.instance.MeasureModeOverWaterWidthList[glassID];
			OverCapImgs [1].width = GameDataManager.instance.MeasureModeOverWaterWidthList[glassID];
			OverCapImgs [2].width = GameDataManager.instance.MeasureModeOverWaterWidthList[glassID];
			
			OverCapImgs [1].enabled = (isOverride) ? true : false;
			OverCapImgs [2].enabled = (isOverride) ? false : true;
		}
	}
}
