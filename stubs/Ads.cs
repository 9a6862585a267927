// Plain stand-in for the ad service, which is not rebuilt here: it prints what an ad would do.
using System;
using UnityEngine;

public class ConsoliAds
{
	public static ConsoliAds Instance = new ConsoliAds ();
	public static event Action onRewardedVideoAdShownEvent;
	public string productName = "Game";
	string storeURL = "https://store.invalid/app";

	public string RateUsURL ()
	{
		return storeURL;
	}

	public void LogScreen (string screen)
	{
		Debug.Log ("Ads: screen logged: " + screen);
	}

	internal static void RewardedVideoShown ()
	{
		onRewardedVideoAdShownEvent?.Invoke ();
	}
}

public static class ConsoliGSSUtills
{
	public static void showAd (int place)
	{
		if (PlayerPrefs.GetInt (MyGameConstants.removeAds) != 1) {
			Debug.Log ("Ads: interstitial at place " + place);
		}
	}

	public static void logScreen (string screen)
	{
		ConsoliAds.Instance.LogScreen (screen);
	}

	public static void showRewardedVideo ()
	{
		Debug.Log ("Ads: rewarded video shown");
		ConsoliAds.RewardedVideoShown ();
	}
}

public static class ConsoliPELDERIXUtills
{
	public static void removeAds ()
	{
		PlayerPrefs.SetInt (MyGameConstants.removeAds, 1);
	}
}
