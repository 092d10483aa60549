// Stand-in for the ad service (not its code): nothing is shown here; each call prints what would
// show, nothing once ads are removed. The rewarded video is watched in full and ends on the next frame.
using System;
using System.Collections;
using UnityEngine;

public class ConsoliAds : MonoBehaviour
{
	public static ConsoliAds Instance;
	public static event Action onRewardedVideoAdShownEvent;
	public static event Action onRewardedVideoAdCompletedEvent;
	public string bundleIdentifier = GameConstants.Game_Package_Name;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public string MoreFunURL() { return "market://search?q=pub:" + bundleIdentifier; }

	internal static void WatchRewardedVideo()
	{
		Instance.StartCoroutine(PlayRewardedVideo());
	}

	static IEnumerator PlayRewardedVideo()
	{
		yield return null;
		Debug.Log("Ad: rewarded video watched");
		if (onRewardedVideoAdShownEvent != null) onRewardedVideoAdShownEvent();
		if (onRewardedVideoAdCompletedEvent != null) onRewardedVideoAdCompletedEvent();
	}
}

public static class ConsoliPELDERIXUtills
{
	const string Ads_Removed_PP_Name = "adsRemoved";

	static void Show(string what)
	{
		if (!areAdsRemoved()) Debug.Log("Ad: " + what);
	}
	public static void showBanner() { Show("banner shown"); }
	public static void hideBanner() { Show("banner hidden"); }
	public static void showAd(int placement) { Show("interstitial " + placement); }
	public static void showExitAd() { Show("exit ad"); }
	public static void showRewardedVideo() { ConsoliAds.WatchRewardedVideo(); }
	public static void removeAds() { PlayerPrefs.SetInt(Ads_Removed_PP_Name, 1); }
	public static bool areAdsRemoved() { return PlayerPrefs.GetInt(Ads_Removed_PP_Name, 0) == 1; }
	public static void logScreen(string name) { Debug.Log("Screen: " + name); }
}
