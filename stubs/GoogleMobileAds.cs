// Stand-in for the AdMob plug-in (an ad service): a banner "loads" at once and is then on the
// screen until hidden; a hidden banner stays hidden through a new load until it is shown. One
// banner slot, as the device shows it over every scene.
using System;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom }

	public class AdSize { public static readonly AdSize Banner = new AdSize(); }

	public class AdRequest
	{
		public class Builder { public AdRequest Build() { return new AdRequest(); } }
	}

	public class AdFailedToLoadEventArgs : EventArgs { public string Message; }

	public class BannerView
	{
		public static bool onScreen;
		bool hidden;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

		public void LoadAd(AdRequest request)
		{
			onScreen = !hidden;
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public void Show() { hidden = false; onScreen = true; }
		public void Hide() { hidden = true; onScreen = false; }
	}
}
