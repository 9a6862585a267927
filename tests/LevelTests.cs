/*
 * Starts levels, moves time on with wait commands and reads the named objects and
 * MyGlobalVariables to check how a level begins, runs and ends. The checks cover the start of a
 * level (level object, start place, weapon, objective), the skybox and ambient light pairing, the
 * objective dialogue, the countdown timer, the cut scene, pausing and resuming, and the loading
 * screen after the end buttons.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

public class LevelTests
{
	[Fact]
	public void LevelStartsWithItsGunPlaceAndObjective ()
	{
		// Of all MyGlobalVariables.totalLevels level objects, only Level5 should be active.
		Play.Level (5);
		for (int i = 0; i < MyGlobalVariables.totalLevels; i++) {
			Assert.Equal (i == 5, Play.Shown ("Level" + i));
		}
		Assert.Equal (Play.Find ("Start5").transform.localPosition, Play.Find ("Player").transform.localPosition);
		// Level 5 starts with weapon 6, both as the player's first weapon and as the input's
		// current one.
		Assert.Equal (6, Play.Get<PlayerWeapons> ("Player").firstWeapon);
		Assert.Equal (6, Play.Get<InputControl> ("Player").currentWeapon);
		Assert.Equal (1f, Play.Get<CameraControl> ("MainCamera").camSmoothSpeed);
		// The objective shows between 0.9 and 1.1 seconds in and stops time. Play.Begin waits 1.1
		// seconds before pressing OK for this reason.
		Play.Run ("wait 0.9");
		Assert.False (Play.Shown ("ObjectiveDialogue"));
		Play.Run ("wait 0.2");
		Assert.Equal (MyGlobalVariables.objectiveTexts [5], Play.Text ("ObjectiveText"));
		Assert.Equal (0f, Time.timeScale);
	}

	[Fact]
	public void EachSkyboxComesWithItsAmbientLight ()
	{
		Play.Level (0);
		GameManager game = Play.Get<GameManager> ("GameManager");
		// Picks the environment 200 times so that every skybox the call can choose is met: "Storm"
		// must come with the darker ambient colour, any other sky with the lighter one.
		for (int i = 0; i < 200; i++) {
			game.SetEnvironmentEffects ();
			Color expected = RenderSettings.skybox.name == "Storm" ? new Color (0.5058824f, 0.4705882f, 0.4078431f) : new Color (0.8941177f, 0.8313726f, 0.7176471f);
			Assert.Equal (expected, RenderSettings.ambientLight);
		}
	}

	[Fact]
	public void OkShowsTheControlsAndTheObjectiveComesBack ()
	{
		Play.Begin (0);
		Assert.False (Play.Shown ("ObjectiveDialogue"));
		Assert.Equal ("1,2,3,9,10,11", Play.Controls ());
		Assert.Equal (1f, Time.timeScale);
		Play.Run ("click UIHandler ObjectiveDown");
		Assert.True (Play.Shown ("ObjectiveDialogue"));
		Assert.False (Play.Shown ("OkButton"));
		Play.Run ("click UIHandler ObjectiveUp");
		Assert.False (Play.Shown ("ObjectiveDialogue"));
	}

	[Fact]
	public void TimerCountsDownTurnsRedAndRunsOut ()
	{
		Play.Begin (3);
		Assert.True (Play.Shown ("Control12"));
		// Level 3 counts down from 45 seconds. The text is still not red at "0 : 10", and is red
		// one second later at "0 : 09".
		Assert.Equal ("0 : 45", Play.Text ("TimeText"));
		Play.Run ("wait 35.5");
		Assert.Equal ("0 : 10", Play.Text ("TimeText"));
		Assert.NotEqual (Color.red, Play.Get<UnityEngine.UI.Text> ("TimeText").color);
		Play.Run ("wait 1");
		Assert.Equal ("0 : 09", Play.Text ("TimeText"));
		Assert.Equal (Color.red, Play.Get<UnityEngine.UI.Text> ("TimeText").color);
		// Nine more seconds are not enough to fail; the next second shows "Times Up!".
		Play.Run ("wait 9");
		Assert.False (Play.Shown ("LevelFailDialogue"));
		Play.Run ("wait 1");
		Assert.StartsWith ("Times Up!", Play.Text ("LevelFailText"));
		Assert.True (Play.Shown ("LevelFailDialogue"));
		GameManager game = Play.Get<GameManager> ("GameManager");
		// Seconds are padded to two digits, so 65 gives "1 : 05".
		Assert.Equal ("1 : 15", game.ToMinuteSeconds (75));
		Assert.Equal ("1 : 05", game.ToMinuteSeconds (65));
	}

	[Theory]
	[InlineData (true)]
	[InlineData (false)]
	public void CutSceneHoldsTheEnemiesUntilSkippedOrOver (bool skip)
	{
		Play.Begin (10);
		Assert.True (Play.Shown ("CutSceneDialogue"));
		// While the cut scene runs, no control is shown and Enemy1 is held back.
		Assert.Equal ("", Play.Controls ());
		Play.Run ("wait 5");
		Assert.False (Play.Shown ("Enemy1"));
		// Skipping, or waiting 4.5 more seconds (9.5 in all), must both end the cut scene and
		// bring back the same controls and a timer at "1 : 30".
		Play.Run (skip ? "click UIHandler SkipCutScene" : "wait 4.5");
		Assert.False (Play.Shown ("CutScene"));
		Assert.False (Play.Shown ("CutSceneDialogue"));
		Assert.False (MyGlobalVariables.isCutSceneEnabled);
		Assert.Equal ("1,2,3,4,7,9,10,11,12", Play.Controls ());
		Assert.Equal ("1 : 30", Play.Text ("TimeText"));
		// Enemy1 appears within 2.1 seconds after the scene ends, and the timer reads "1 : 25" 5.1
		// seconds after it.
		Play.Run ("wait 2.1");
		Assert.True (Play.Shown ("Enemy1"));
		Play.Run ("wait 3");
		Assert.Equal ("1 : 25", Play.Text ("TimeText"));
	}

	[Fact]
	public void PauseThenResumeAfterTheCountdownOrAtOnce ()
	{
		Play.Begin (0);
		Play.Run ("key Escape", "wait 0.02");
		// Pausing sets the time scale to 0.00001, not to 0.
		Assert.Equal (0.00001f, Time.timeScale);
		Assert.True (Play.Shown ("PauseDialogue"));
		Assert.Equal ("", Play.Controls ());
		// The resume countdown still reads "1" after 3.5 seconds of waiting. It clears, with time
		// and controls back, within 2 more seconds. ResumeIt, used below, resumes at once.
		Play.Run ("click UIHandler ResumeButtonClicked", "wait 3.5");
		Assert.Equal ("1", Play.Text ("ResumeText"));
		Assert.Equal ("", Play.Controls ());
		Play.Run ("wait 2");
		Assert.False (Play.Shown ("ResumeText"));
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal ("1,2,3,9,10,11", Play.Controls ());
		Play.Run ("click UIHandler PauseButtonClicked", "click UIHandler ResumeIt");
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal ("1,2,3,9,10,11", Play.Controls ());
	}

	[Theory]
	[InlineData ("RestartButtonClicked", 4, 2, 4, 1)]
	[InlineData ("HomeButtonClicked", 4, 1, 4, 0)]
	[InlineData ("NextButtonClicked", 4, 2, 5, 0)]
	[InlineData ("NextButtonClicked", 14, 1, 15, 0)]
	public void LoadingScreenLoadsTheChosenSceneAfterFiveSeconds (string button, int level, int scene, int nextLevel, int failsKept)
	{
		Play.Begin (level);
		GameObject old = Play.Find ("GameManager");
		// Escape after the end button must open no pause. The old GameManager survives 4.9 seconds
		// and is gone by 5.1, so the load is expected at five seconds.
		Play.Run ("wait 1.1", "hit Enemy1 100", "enter Water", "click UIHandler " + button, "key Escape", "wait 4.9");
		Assert.False (Play.Shown ("PauseDialogue"));
		Assert.Contains (old, EngineStandIn.objects);
		Play.Run ("wait 0.2");
		Assert.DoesNotContain (old, EngineStandIn.objects);
		Assert.Equal (scene, EngineStandIn.scene);
		Assert.Equal (nextLevel, MyGlobalVariables.currentLevel);
		Assert.Equal (failsKept, MyGlobalVariables.levelFailCounter);
		Assert.Equal (0, MyGlobalVariables.enemyDeathCount);
		Assert.False (MyGlobalVariables.isLevelFailed);
	}
}
