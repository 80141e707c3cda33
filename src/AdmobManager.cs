using UnityEngine;
using GoogleMobileAds.Api;

public class AdmobManager : MonoBehaviour {

	#region const
	[Header("const")]
	const string ADUNIT_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
	#endregion

	#region instance
	[Header("instance")]
	public static AdmobManager instance = null;
	#endregion


	#region variable
	[Header("variable")]
	static bool isAdsBannerSet = false;
	#endregion

	// Inistance
	BannerView banner;
	AdRequest request;

	/// <summary>
	/// Must run before any other call here, since banner and request start out null.
	/// </summary>
	public void InitAdmob () {

		if (instance == null) {
			instance = this;
		}
			
		//배너
		banner = new BannerView(ADUNIT_ID, AdSize.Banner, AdPosition.Bottom);
		request = new AdRequest.Builder().Build();

		Init_BannerEvent ();
	}

	public void Req_Show_Banner () {

		//광고 제거를 했데? 
		if (GameDataManager.instance.GetAdsTicket () == 1) {
			HideBanner();
		} else {
			if(!isAdsBannerSet)
				RequestBanner ();
		}
	}

	public void Req_Hide_Banner () {
		if(isAdsBannerSet)
			HideBanner();
	}

	public void Init_BannerEvent () {

		banner.OnAdClosed += Banner_OnAdClosed;
		banner.OnAdFailedToLoad += Banner_OnAdFailedToLoad;
		banner.OnAdLoaded += Banner_OnAdLoaded;
		banner.OnAdOpening += Banner_OnAdOpening;
	}

	// 광고창이 열렸을때 발생하는 이벤트
	private void Banner_OnAdOpening(object sender, System.EventArgs e)
	{
	}

	// 배너형 광고 수신 완료시 발생하는 이벤트
	private void Banner_OnAdLoaded(object sender, System.EventArgs e)
	{
	}
	
	// 배너형 광고를 받아오지 못한 경우 발생하는 이벤트
	private void Banner_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
	{
	}
	
	// 광고창을 닫았을때 발생하는 이벤트
	private void Banner_OnAdClosed(object sender, System.EventArgs e)
	{
	}


	//배너 요청
	private void RequestBanner ()
	{

		// The flag is set only when LoadAd does not throw, so a later call can try again.
		try {
			banner.LoadAd (request);
			banner.Show ();
			isAdsBannerSet = true;
		}catch(System.Exception e) {
			Debug.Log("[water2glass!]RequestBanner + e : " + e);
		}

	}

	//배너 숨기기
	private void HideBanner ()
	{
		// Hides the banner but keeps it; clearing the flag lets Req_Show_Banner load and show it again.
		banner.Hide ();

		isAdsBannerSet = false;
	}
}
