using UnityEngine;
using System.Collections.Generic;

public class AdsManager : MonoBehaviour {

	public static AdsManager instance = null;

	public adsType myAdsType = new adsType ();

	public int curMode = 0;

	public string uniqueUserId = string.Empty;
	public string appKey = "YOUR_SUPERSONIC_APP_KEY";

	// Set when the video pays its reward; a video closed before then grants nothing.
	bool isRewarded = false;


	void Awake()
	{
		if (instance == null) {
			instance = this;
		}
		initAds ();
	}

	void Start()
	{
		InitAdsCallBack ();
	}
		

	public void initAds()
	{

		#if UNITY_ANDROID || UNITY_IOS
		// start flow
		Supersonic.Agent.start ();

		// report that the game has been loaded for cross promotion
		Supersonic.Agent.reportAppStarted();

		// generate a unique user ID to be used with the Rewarded Video and Offerwall API' s
		uniqueUserId = SystemInfo.deviceUniqueIdentifier;

		// Invoking this method and passing true you will toggle on Supersonic Configuration client side callbacks.
		SupersonicConfig.Instance.setClientSideCallbacks(true);
		
		// Retrieve the device unique Advertiser Id
		string advertiserId = Supersonic.Agent.getAdvertiserId();

		Supersonic.Agent.validateIntegration();
		
		// Init the Rewarded Video ad ->
		Supersonic.Agent.initRewardedVideo(appKey, uniqueUserId);

		
		// Init the Offerwall ad ->
		Supersonic.Agent.initOfferwall(appKey, uniqueUserId);

		// Init the Interstitial ad ->
		Supersonic.Agent.initInterstitial(appKey, uniqueUserId);
		#endif
	}

	//Ads CallBack
	void InitAdsCallBack()
	{
		// Rewarded Video Events
		SupersonicEvents.onRewardedVideoInitSuccessEvent += RewardedVideoInitSuccessEvent;
		SupersonicEvents.onRewardedVideoInitFailEvent += RewardedVideoInitFailEvent;
		SupersonicEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
		SupersonicEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
		SupersonicEvents.onVideoAvailabilityChangedEvent += VideoAvailabilityChangedEvent;
		SupersonicEvents.onVideoStartEvent += VideoStartEvent;
		SupersonicEvents.onVideoEndEvent += VideoEndEvent;
		SupersonicEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
		SupersonicEvents.onInterstitialInitSuccessEvent += InterstitialInitSuccessEvent;
		SupersonicEvents.onInterstitialInitFailedEvent += InterstitialInitFailEvent;
		SupersonicEvents.onInterstitialReadyEvent += InterstitialReadyEvent;
		SupersonicEvents.onInterstitialLoadFailedEvent += InterstitialLoadFailedEvent;
		SupersonicEvents.onInterstitialShowSuccessEvent += InterstitialShowSuccessEvent;
		SupersonicEvents.onInterstitialShowFailedEvent += InterstitialShowFailEvent;
		SupersonicEvents.onInterstitialClickEvent += InterstitialAdClickedEvent;
		SupersonicEvents.onInterstitialOpenEvent += InterstitialAdOpenedEvent;
		SupersonicEvents.onInterstitialCloseEvent += InterstitialAdClosedEvent;
		SupersonicEvents.onOfferwallInitSuccessEvent += OfferwallInitSuccessEvent;
		SupersonicEvents.onOfferwallClosedEvent += OfferwallClosedEvent;
		SupersonicEvents.onOfferwallInitFailEvent += OfferwallInitFailEvent;
		SupersonicEvents.onOfferwallOpenedEvent += OfferwallOpenedEvent;
		SupersonicEvents.onOfferwallShowFailEvent += OfferwallShowFailEvent;
		SupersonicEvents.onOfferwallAdCreditedEvent += OfferwallAdCreditedEvent;
		SupersonicEvents.onGetOfferwallCreditsFailEvent += GetOfferwallCreditsFailEvent;
	}

	void OnApplicationPause(bool isPaused) {
		
		if (isPaused) {
			Supersonic.Agent.onPause ();
		} else {
			Supersonic.Agent.onResume ();
		}
	}
	#region Custom Method
	public bool isVideoAdsReady(){
		return Supersonic.Agent.isRewardedVideoAvailable ();
		} 


	public bool isOfferwallAdsReady(){
		return Supersonic.Agent.isOfferwallAvailable ();
}

	public bool isInterstitialReady(string txt = ""){
		return Supersonic.Agent.isInterstitialReady ();
}

public void ShowRewardedAd(){
		PlayerPrefsElite.SetInt("myAdsType_", (int)myAdsType);

		if(Supersonic.Agent.isRewardedVideoAvailable())
			Supersonic.Agent.showRewardedVideo();
				
			
	}

	public void ShowIntersTitial(string adsTxt = ""){
		if(GameDataManager.instance.GetAdsTicket() == 1)
			return;
		
		Debug.Log ("[Water2Glass] Show Ads Intential");
		if(Supersonic.Agent.isInterstitialReady())
			Supersonic.Agent.showInterstitial();
	}

	public void LoadIntersTitial()
	{

		Supersonic.Agent.loadInterstitial ();
	}


	void checkMyUseType(){
		Debug.Log ("[Water2Glass]CheckMyUseType");

		myAdsType = (adsType)PlayerPrefsElite.GetInt("myAdsType_");

		switch(myAdsType){
		case adsType.perfectUp: 
			//Perfact Build
			GameDataManager.instance.PerfactUpFlag = true;
			GameDataManager.instance.StartGame(curMode);
			break;

		case adsType.relay: 
			//Relay
			ResultPupManager.instance.SuccessRelayGame();
			break;

		case adsType.getcoin: 
			//Getcoin
			Debug.Log ("[Water2Glass]CheckMyUseType - Getcoin");
			ResultPupManager.instance.SuccessGetCoin();
			break;
		}


	}

	#endregion

	#region RewardedVideoAPI
	// ************  Called When The SDK Init Successfuly ************ ->
	void RewardedVideoInitSuccessEvent() {
		Debug.Log ("I got RewardedVideoInitSuccessEvent");
		
	}

	// ************  Invoked When The video ad availability changes ************ ->
	void VideoAvailabilityChangedEvent(bool canShowAd) {
		Debug.Log ("I got VideoAvailabilityChangedEvent, value = " + canShowAd);
		
	}
	
	// ************  Called When The SDK Failed To Init  ************ ->
	void RewardedVideoInitFailEvent(SupersonicError error) {
		Debug.Log ("I got RewardedVideoInitFailEvent, code :  " + error.getCode () + ", description : " + error.getDescription ());	
	}
	
	// ************  Invoked when the Rewarded Video ad view has opened.  ************ ->
	void RewardedVideoAdOpenedEvent() {
		Debug.Log ("I got RewardedVideoAdOpenedEvent");
	}


	// ************  Invoked when Rewarded video is rewarded ************ ->
	void RewardedVideoAdRewardedEvent(SupersonicPlacement ssp) {
		Debug.Log ("I got RewardedVideoAdRewardedEvent, amount = " + ssp.getRewardAmount() + " name = " + ssp.getRewardName());
		isRewarded = true;
	}
	
	// ************  Invoked when the Rewarded Video ad view is about to be closed.   ************ ->
	// ************  Your activity will now regain its focus.  ************ ->
	void RewardedVideoAdClosedEvent() {
		Debug.Log ("I got RewardedVideoAdClosedEvent");
		if (isRewarded)
			checkMyUseType();
		isRewarded = false;
	}


	// ************  Invoked when the video ad starts playing.  ************ ->
	void VideoStartEvent() {
		Debug.Log ("I got VideoStartEvent");
	}
	

	// ************  Invoked when the video ad finishes playing.  ************ ->
	void VideoEndEvent() {
		Debug.Log ("I got VideoEndEvent");
	}

	// ************  Invoked when RewardedVideo call to show a rewarded video has failed  ************ ->
	// ************  IMPORTANT!!! Please note that this event handler is deprecated, and has been replaced with initSuccess\initFail events. ************ ->
	void RewardedVideoShowFailEvent(SupersonicError error) {
		Debug.Log ("I got RewardedVideoShowFailEvent, code :  " + error.getCode () + ", description : " + error.getDescription ());
		
	}	
	#endregion
	#region InterstitialAPI

	// ************  Called When The SDK Init Successfuly ************ ->
	void InterstitialInitSuccessEvent() {
		Debug.Log ("I got InterstitialInitSuccessEvent");
	}
	
	
	// ************  Called When SDK succeeded to load and ad  ************ ->
	void InterstitialReadyEvent() {
		Debug.Log ("I got InterstitialReadyEvent");
	}

	// ************  Invoked when Interstitial Ad failed to load  ************ ->
	void InterstitialLoadFailedEvent(SupersonicError error) {
		Debug.Log ("I got InterstitialLoadFailedEvent, code: " + error.getCode () + ", description : " + error.getDescription ());
	}

	
	// ************  Called When The SDK Failed To Init  ************ ->
	void InterstitialInitFailEvent(SupersonicError error) {
		Debug.Log ("I got InterstitialInitFailEvent, code :  " + error.getCode () + ", description : " + error.getDescription ());
	}
	
	// ************  Called when the ad was shown   ************ ->
	void InterstitialShowSuccessEvent() {
		Debug.Log ("I got InterstitialShowSuccessEvent");
	}

	// ************  Called when there is no ad to display   ************ ->
	void InterstitialShowFailEvent(SupersonicError error) {
		Debug.Log ("I got InterstitialShowFailEvent, code :  " + error.getCode () + ", description : " + error.getDescription ());
	}
	
	// ************  Invoked when the ad is clicked  ************ ->
	void InterstitialAdClickedEvent() {
		Debug.Log ("I got InterstitialAdClickedEvent");
	}
	
	// ************  Invoked when the ad is open  ************ ->
	void InterstitialAdOpenedEvent() {
		Debug.Log ("I got InterstitialAdOpenedEvent");
	}
	
	// ************  Invoked when the ad is closed  ************ ->
	void InterstitialAdClosedEvent() {
		Debug.Log ("I got InterstitialAdClosedEvent");
	}

	#endregion
	
	#region OfferwallAPI
	// ************  Called When The SDK Init Successfuly ************ ->
	void OfferwallInitSuccessEvent() {
		Debug.Log ("I got OfferwallInitSuccessEvent");
	}
	
	// ************  Called When The SDK Failed To Init  ************ ->
	void OfferwallInitFailEvent(SupersonicError error) {
		Debug.Log ("I got OfferwallInitFailEvent,  code :  " + error.getCode () + ", description : " + error.getDescription ());
		
	}
	
	// ************  Invoked when the Offerwall successfully loads for the user, after calling the 'showOfferwall' method ************ ->
	void OfferwallOpenedEvent() {
		Debug.Log ("I got OfferwallOpenedEvent");
	}
	
	// ************  Invoked when the Offerwall is closed ************ ->
	// ************  Your activity will now regain its focus.  ************ ->
	void OfferwallClosedEvent() {
		Debug.Log ("I got OfferwallClosedEvent");
		checkMyUseType();
	}
	
	// ************  Invoked when the method 'showOfferwall' is called and the Offerwall fails to load.  ************ ->
	void OfferwallShowFailEvent(SupersonicError error) {
		Debug.Log ("I got OfferwallShowFailEvent, code :  " + error.getCode () + ", description : " + error.getDescription ());
	}
	
	// ************  Invoked each time the user completes an Offerwall engagement.  ************ ->
	void OfferwallAdCreditedEvent(Dictionary<string, object> dict) {
		Debug.Log("I got OfferwallAdCreditedEvent, current credits = " + dict["credits"] + " totalCredits = " + dict["totalCredits"]);
	}

	// ************  Invoked when getting the Offerwall credits has failed.  ************ ->	
	void GetOfferwallCreditsFailEvent(SupersonicError error) {
		Debug.Log ("I got GetOfferwallCreditsFailEvent, code :  " + error.getCode () + ", description : " + error.getDescription ());
	}
	#endregion
}
