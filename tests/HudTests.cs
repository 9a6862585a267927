/*
 * Drives the HUD through the UIHandler, SettingsDialogue, TypedText and Hint commands and checks
 * what each one shows. The first test sets the first-person controls on a late level and on an
 * early one. The second checks that the settings sliders set the music and sound volumes and keep
 * them across a scene restart, and that the remove-ads button hides only after a purchase goes
 * through. The third checks the typed text, the frame-time display, the friends' placement and the
 * hint.
 */
using UnityEngine;
using Xunit;

public class HudTests
{
	[Fact]
	public void ControlsFollowTheValueWhereTheLevelAllows ()
	{
		// Level 14 is expected to add controls 4, 7 and 14 to the six controls that level 0 shows
		// further down.
		Play.Level (14);
		Play.Run ("click UIHandler SetControls true");
		Assert.Equal ("1,2,3,4,7,9,10,11,14", Play.Controls ());
		Assert.True (Play.Shown ("ExtraControl0"));
		// With basic controls no longer hidden, only control 6 is expected.
		Play.Run ("click UIHandler HideBasicControls false");
		Assert.Equal ("6", Play.Controls ());
		// Setting the zoom slider and then turning the controls off is expected to leave no
		// control shown.
		Play.Run ("click UIHandler SetZoomSlider true", "click UIHandler SetControls false");
		Assert.Equal ("", Play.Controls ());
		// Compared with the first list, hiding the basic controls here brings back 0, 5 and 6 and
		// drops 7.
		Play.Run ("click UIHandler HideBasicControls true");
		Assert.Equal ("0,1,2,3,4,5,6,9,10,11,14", Play.Controls ());
		Play.Level (0);
		Play.Run ("click UIHandler SetControls true");
		Assert.Equal ("1,2,3,9,10,11", Play.Controls ());
		Play.Run ("click UIHandler HideBasicControls true");
		Assert.Equal ("0,1,2,3,6,9,10,11", Play.Controls ());
		Play.Run ("click UIHandler SetControls true");
		// After switching to third person and turning the controls off, level 0's usual six
		// controls are still expected, with the extra control hidden.
		Play.Run ("click UIHandler switchControls", "click UIHandler SetControls false");
		Assert.True (MyGlobalVariables.Is3rdPerson ());
		Assert.Equal ("1,2,3,9,10,11", Play.Controls ());
		Assert.False (Play.Shown ("ExtraControl1"));
		Play.Run ("click UIHandler switchControls");
		Assert.False (MyGlobalVariables.Is3rdPerson ());
		// The first ShowWarning click has no words after the method name; the second one's words
		// are expected to end up as the warning text.
		Play.Run ("click UIHandler ShowWarning", "click UIHandler ShowWarning Mind the gap");
		Assert.Equal ("Mind the gap", Play.Text ("WarningText"));
	}

	[Fact]
	public void SettingsKeepTheVolumesAndRemoveAdsStaysUnpaid ()
	{
		Play.Begin (0);
		Play.Run ("click UIHandler SettingsButtonClicked", "wait 0.1", "set MusicSlider 0.3", "set SoundSlider 0.6");
		Assert.Equal (0.3f, Play.Get<AudioSource> ("Music").volume);
		Assert.Equal (0.6f, Play.Get<AudioSource> ("Sounds").volume);
		// Clicking remove ads alone is not expected to hide its button; rating is expected to
		// store RateUs as 1 and open a link, which the Application stub logs as "OpenURL".
		Play.Run ("click SettingsDialogue RemoveAdsClicked", "click SettingsDialogue RateUsClicked");
		Assert.True (Play.Shown ("RemoveAdsButton"));
		Assert.Equal (1, PlayerPrefs.GetInt ("RateUs"));
		Assert.True (Play.Logged ("OpenURL "));
		GameSettings settings = Play.Get<GameSettings> ("SettingsDialogue");
		// Reads the dialogue's private removeAds field by reflection and passes it back as the
		// purchase that succeeded.
		settings.PurchaseSuccessful ((string)typeof (GameSettings).GetField ("removeAds", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue (settings));
		Assert.False (Play.Shown ("RemoveAdsButton"));
		// This restarts the scene without the PlayerPrefs.DeleteAll that Play.Level does, so the
		// sliders must come back at 0.3 and 0.6 and the button must stay off.
		LevelScene.Start (0);
		Play.Run ("click UIHandler SettingsButtonClicked", "wait 0.1");
		Assert.Equal (0.3f, Play.Get<UnityEngine.UI.Slider> ("MusicSlider").value);
		Assert.Equal (0.6f, Play.Get<UnityEngine.UI.Slider> ("SoundSlider").value);
		Assert.False (Play.Find ("RemoveAdsButton").activeSelf);
		Play.Run ("click SettingsDialogue CrossButtonClicked");
		Assert.False (Play.Shown ("SettingsDialogue"));
	}

	[Fact]
	public void TypedTextFrameTimeFriendsAndHide ()
	{
		Play.Begin (0);
		Play.Run ("click UIHandler ObjectiveDown", "click UIHandler ObjectiveUp", "click TypedText StartPrinting xyz", "click TypedText SkipPrinting xyz", "wait 2");
		Assert.Equal ("xyz", Play.Text ("TypedText"));
		// 20 ms per frame gives 1000 / 20 = 50 frames a second.
		Assert.Equal ("20.0 ms (50 fps)", Play.Text ("FPSDisplay"));
		// Printing "abc" is expected to take more than 1.02 seconds of waiting but no more than
		// 1.12; the OK button and the stopped time scale only come after the last letter.
		Play.Run ("click TypedText StartPrinting abc", "wait 1.02");
		Assert.StartsWith ("xyza", Play.Text ("TypedText"));
		Assert.False (Play.Find ("OkButton").activeSelf);
		Play.Run ("wait 0.1");
		Assert.Equal ("xyzabc", Play.Text ("TypedText"));
		Assert.True (Play.Find ("OkButton").activeSelf);
		Assert.Equal (0f, Time.timeScale);
		// Friend 2 is expected to stand at its FriendPosition2 marker.
		Assert.Equal (Play.Find ("FriendPosition2").transform.localPosition, Play.Find ("Friend2").transform.localPosition);
		Play.Run ("click Hint HideIt");
		Assert.False (Play.Shown ("Hint"));
	}
}
