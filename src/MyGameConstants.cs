/// <summary>
/// PlayerPrefs keys.
/// </summary>
public static class MyGameConstants
{
	/// <summary>
	/// ConsoliGSSUtills.showAd shows no interstitial while the value stored under this key is 1.
	/// </summary>
	public const string removeAds = "RemoveAds";
	public const string noReload = "NoReload";
	public const string levelsUnlocked = "LevelsUnlocked";
	public const string coins = "Coins";
}
