/*
 * Drives the settings dialogue. The sliders start from the SoundManager values and send changes
 * back to it, and rating stores a RateUs flag before opening the rate URL. Remove ads starts a
 * purchase with this object as the callback. A success for the matching product id hides the
 * button and removes ads; on later enables the button stays hidden while the removeAds pref is 1.
 */
using UnityEngine;

public class GameSettings : MonoBehaviour,IGSSInAppPurchases
{
	public GameObject settingsDialogue;
	public UnityEngine.UI.Slider musicSlider;
	public UnityEngine.UI.Slider soundSlider;
	public GameObject removeAdsButton;
	public SoundManager soundManager;
	private string removeAds = "com.pelderix.us.army.secret.stealth.mission.remove_ads";

	void OnEnable ()
	{
		if (PlayerPrefs.GetInt (MyGameConstants.removeAds,0)==1) {
			removeAdsButton.SetActive (false);	
		}
	}

	void Start ()
	{
		musicSlider.value = soundManager.musicValue;
		soundSlider.value = soundManager.soundValue;
	}

	public void CrossButtonClicked ()
	{
		soundManager.PlayButtonClickedSound ();
		// Hides this component's own object, whereas HideSettingDialogue hides the referenced
		// settingsDialogue.
		gameObject.SetActive (false);
	}

	public void HideSettingDialogue ()
	{
		settingsDialogue.SetActive (false);
	}

	public void RateUsClicked ()
	{
		soundManager.PlayButtonClickedSound ();
		PlayerPrefs.SetInt ("RateUs", 1);
		Application.OpenURL (ConsoliAds.Instance.RateUsURL ());
	}

	public void MusicSliderValueChanged ()
	{
		soundManager.MusicValueChanged (musicSlider.value);
	}

	public void SoundSliderValueChanged ()
	{
		soundManager.SoundValueChanged (soundSlider.value);
	}

	public void RemoveAdsClicked ()
	{
		soundManager.PlayButtonClickedSound ();
		string productSKU = removeAds;
		Debug.Log ("Going to Purchase " + productSKU);
		PELDERIXInAppPurchases.PurchaseItem (productSKU, this);  //some SKU/Product ID
	}

	public void PurchaseSuccessful (string id)
	{
		if (id.Equals (removeAds)) {
			removeAdsButton.SetActive (false);
			ConsoliPELDERIXUtills.removeAds ();
			ConsoliAds.Instance.LogScreen (ConsoliAds.Instance.productName + " => Store => Unlock All Levels Purchased");
			Debug.Log ("Unlock All Levels Purchased");
		}
	}

	/// <summary>
	/// No action is taken, so the remove-ads button stays available for another attempt.
	/// </summary>
	public void PurchaseCanceled (string id)
	{
		
	}
}
