// Stand-in for the Supersonic ads SDK (an ad service): a rewarded video is always available and
// plays through at once; an interstitial is loaded on request and used up when shown; each prints
// a line as it plays. There is no offerwall. Its events are static, as the SDK's; the engine's
// reset clears them.
using System;
using System.Collections.Generic;
using System.Reflection;

public class SupersonicError
{
	public int getCode() { return 0; }
	public string getDescription() { return string.Empty; }
}

public class SupersonicPlacement
{
	public int getRewardAmount() { return 1; }
	public string getRewardName() { return "reward"; }
}

public class Supersonic
{
	public static readonly Supersonic Agent = new Supersonic();
	internal bool interstitialReady;

	public void onPause() { }
	public void onResume() { }
	public bool isRewardedVideoAvailable() { return true; }
	public bool isOfferwallAvailable() { return false; }
	public bool isInterstitialReady() { return interstitialReady; }

	public void showRewardedVideo()
	{
		Console.WriteLine("[rewarded video]");
		// All three rewarded-video events fire in order (opened, rewarded, closed) before
		// showRewardedVideo returns, so their handlers run inside this call; the SDK raises them
		// later, as the video plays and closes.
		SupersonicEvents.onRewardedVideoAdOpenedEvent?.Invoke();
		SupersonicEvents.onRewardedVideoAdRewardedEvent?.Invoke(new SupersonicPlacement());
		SupersonicEvents.onRewardedVideoAdClosedEvent?.Invoke();
	}

	public void loadInterstitial()
	{
		interstitialReady = true;
		SupersonicEvents.onInterstitialReadyEvent?.Invoke();
	}

	public void showInterstitial()
	{
		if (!interstitialReady) return;
		interstitialReady = false;
		Console.WriteLine("[interstitial]");
		SupersonicEvents.onInterstitialOpenEvent?.Invoke();
		SupersonicEvents.onInterstitialCloseEvent?.Invoke();
	}
}

public static class SupersonicEvents
{
	public static Action onRewardedVideoInitSuccessEvent;
	public static Action<SupersonicError> onRewardedVideoInitFailEvent;
	public static Action onRewardedVideoAdOpenedEvent;
	public static Action onRewardedVideoAdClosedEvent;
	public static Action<bool> onVideoAvailabilityChangedEvent;
	public static Action onVideoStartEvent;
	public static Action onVideoEndEvent;
	public static Action<SupersonicPlacement> onRewardedVideoAdRewardedEvent;
	public static Action onInterstitialInitSuccessEvent;
	public static Action<SupersonicError> onInterstitialInitFailedEvent;
	public static Action onInterstitialReadyEvent;
	public static Action<SupersonicError> onInterstitialLoadFailedEvent;
	public static Action onInterstitialShowSuccessEvent;
	public static Action<SupersonicError> onInterstitialShowFailedEvent;
	public static Action onInterstitialClickEvent;
	public static Action onInterstitialOpenEvent;
	public static Action onInterstitialCloseEvent;
	public static Action onOfferwallInitSuccessEvent;
	public static Action onOfferwallClosedEvent;
	public static Action<SupersonicError> onOfferwallInitFailEvent;
	public static Action onOfferwallOpenedEvent;
	public static Action<SupersonicError> onOfferwallShowFailEvent;
	public static Action<Dictionary<string, object>> onOfferwallAdCreditedEvent;
	public static Action<SupersonicError> onGetOfferwallCreditsFailEvent;

	internal static void Clear()
	{
		foreach (var f in typeof(SupersonicEvents).GetFields(BindingFlags.Static | BindingFlags.Public)) f.SetValue(null, null);
	}
}
