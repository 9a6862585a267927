/*
 * Plays whole levels through commands that hit, enter, go, wait and click, to check how each level
 * is won or lost. The cases cover required kills, friendly kills, water and river, food and
 * archery targets, player health, enemy waves and checkpoints, being spotted, warnings and doors.
 * Each test starts with Play.Begin. Prefs set inside a test, such as the unlocked-level count,
 * therefore affect only that test's asserts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests
{
	[Fact]
	public void RequiredKillsCountSlowTimeAndCompleteWithTheReward ()
	{
		Play.Begin (5);
		// Set to 5 so that completing level 5 can be seen to raise it to 6.
		PlayerPrefs.SetInt (MyGameConstants.levelsUnlocked, 5);
		// The barrel hit must not count toward the three criminals.
		Play.Run ("wait 5.1", "hit Barrel 100");
		Assert.Equal ("0/3", Play.Text ("CriminalCount"));
		Play.Run ("hit Enemy1 100");
		Assert.Equal ("1/3", Play.Text ("CriminalCount"));
		Play.Run ("hit Enemy2 100", "hit Enemy3 100");
		// The third kill slows time to 0.4. The complete dialogue comes between 4.9 and 5.1
		// seconds later and puts the time scale back to 1.
		Assert.Equal (0.4f, Time.timeScale);
		Play.Run ("wait 4.9");
		Assert.False (Play.Shown ("LevelCompleteDialogue"));
		Play.Run ("wait 0.2");
		Assert.True (Play.Shown ("LevelCompleteDialogue"));
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal (6, PlayerPrefs.GetInt (MyGameConstants.levelsUnlocked));
		// The prefs start cleared, so 300 is this level's whole reward.
		Assert.Equal (300, PlayerPrefs.GetInt (MyGameConstants.coins));
		Assert.Contains (Play.Text ("LevelCompleteText"), new [] { "Great Job Sergeant Major!", "That's how A Solider Performs", "Task Completed! Great Job" });
		// The log numbers levels from one: level 5 is logged as "Level 6", just as level 11 logs
		// "Level 12 Failed" further down.
		Assert.False (Play.Logged ("Level 6 Completed"));
		Play.Run ("wait 1");
		Assert.True (Play.Logged ("Level 6 Completed"));
	}

	[Fact]
	public void FriendsKilledUpToTheLimitFailTheLevel ()
	{
		Play.Begin (9);
		// On level 9 the window hit does not fail, but one friend killed does.
		Play.Run ("hit Window 100");
		Assert.False (Play.Shown ("LevelFailDialogue"));
		Play.Run ("hit Friend1 100");
		Assert.True (Play.Shown ("LevelFailDialogue"));
		Assert.Equal ("You were not supposed to Kill the Civillions.", Play.Text ("LevelFailText"));
	}

	[Fact]
	public void EverySecondFailFromLevelFourOffersTheVideoThatSkipsTheLevel ()
	{
		Play.Begin (3);
		// Restart, the five-second load, the objective's delay and OK repeat Play.Begin's start
		// without clearing the fail counter. On level 3 the second fail still offers no video.
		Play.Run ("enter Water", "click UIHandler RestartButtonClicked", "wait 5.1", "wait 1.1", "click UIHandler OkButtonClicked", "enter Water");
		Assert.True (Play.Shown ("LevelFailDialogue"));
		Assert.False (Play.Shown ("WatchVideo"));
		Play.Begin (4);
		Play.Run ("enter Water");
		Assert.False (Play.Shown ("WatchVideo"));
		Assert.Equal ("Drooped into the water!", Play.Text ("LevelFailText"));
		// On level 4 the first fail has no video, but the second fail after a restart shows it;
		// watching loads level 5 after the load delay.
		Play.Run ("click UIHandler RestartButtonClicked", "wait 5.1", "wait 1.1", "click UIHandler OkButtonClicked", "enter Water");
		Assert.True (Play.Shown ("WatchVideo"));
		Assert.True (Play.Shown ("Levels"));
		Play.Run ("click UIHandler WatchVideoToSkipLevel", "wait 5.1");
		Assert.Equal (5, MyGlobalVariables.currentLevel);
		Assert.True (Play.Shown ("Level5"));
	}

	[Fact]
	public void WaterFailsOnceAndStopsTheEnemiesOnLateLevels ()
	{
		Play.Begin (11);
		// Entering the water twice is expected to count one fail and hide the Levels object.
		Play.Run ("enter Water", "enter Water", "wait 1.1");
		Assert.Equal (1, MyGlobalVariables.levelFailCounter);
		Assert.False (Play.Shown ("Levels"));
		Assert.True (Play.Logged ("Level 12 Failed"));
	}

	[Fact]
	public void FoodAndArcheryCompleteAtTheirTargets ()
	{
		Play.Begin (6);
		// Level 6 needs a third food. Two do not complete it within 3 seconds, and the third
		// completes it within 2.1.
		Play.Run ("enter Food1", "enter Food2", "wait 3");
		Assert.True (Play.Logged ("MeatPick"));
		Assert.False (Play.Shown ("LevelCompleteDialogue"));
		Play.Run ("enter Food3", "wait 2.1");
		Assert.True (Play.Shown ("LevelCompleteDialogue"));
		Play.Begin (8);
		// On level 8, four hits alone do not complete the level. After a food pick, logged as
		// ApplePick, a fifth hit completes it within 2.1 seconds.
		Play.Run ("hit ArcheryTarget 10", "hit ArcheryTarget 10", "hit ArcheryTarget 10", "hit ArcheryTarget 10", "wait 3");
		Assert.False (Play.Shown ("LevelCompleteDialogue"));
		Play.Run ("enter Food1", "hit ArcheryTarget 10", "wait 2.1");
		Assert.True (Play.Logged ("ApplePick"));
		Assert.True (Play.Shown ("LevelCompleteDialogue"));
	}

	[Fact]
	public void PlayerDamageShowsAndHisDeathFailsTheLevel ()
	{
		Play.Begin (0);
		// 40 and then 60 damage make 100. The bar at 0.6 after the first hit and death after the
		// second both point to a full health of 100.
		Play.Run ("hit Player 40");
		Assert.Equal (0.6f, Play.Get<UnityEngine.UI.Image> ("HealthBar").fillAmount);
		Assert.False (Play.Shown ("LevelFailDialogue"));
		Play.Run ("hit Player 60");
		Assert.Equal ("You ran out of Health! Come Back and Try again.", Play.Text ("LevelFailText"));
		// After death the joystick is expected to be left in its up state.
		Assert.True (Play.Get<InputControl> ("Player").joystickValue.joystickUp);
	}

	[Fact]
	public void WavesReleaseOneByOneAndTheNextAtTheDestination ()
	{
		Play.Begin (1);
		// Only the first enemy of level 1 is out at 1.1 seconds.
		Play.Run ("wait 1.1");
		Assert.True (Play.Shown ("Enemy1"));
		Assert.False (Play.Shown ("Enemy2"));
		// Enemy4 waits for Enemy3. Once Enemy3 dies, the go-to-next prompt shows without the touch
		// sprite. Reaching the destination hides the prompt, and Enemy4 follows within 2 seconds.
		Play.Run ("wait 6", "hit Enemy1 100", "hit Enemy2 100", "go Destination1", "wait 2.1");
		Assert.False (Play.Shown ("Enemy4"));
		Assert.False (Play.Shown ("GoToNextPosition"));
		Play.Run ("hit Enemy3 100");
		Assert.True (Play.Shown ("GoToNextPosition"));
		Assert.False (Play.Shown ("TouchSprite"));
		Play.Run ("go Destination1", "wait 0.1");
		Assert.False (Play.Shown ("GoToNextPosition"));
		Play.Run ("wait 2");
		Assert.True (Play.Shown ("Enemy4"));
	}

	[Fact]
	public void LastLevelReleasesPairsAndRestartsAtTheSavedCheckpoint ()
	{
		Play.Begin (14);
		Play.Run ("wait 1.1");
		// Level 14 releases enemies in pairs, so Enemy2 is out with Enemy1 and Enemy3 is not.
		Assert.True (Play.Shown ("Enemy2"));
		Assert.False (Play.Shown ("Enemy3"));
		Assert.True (Play.Shown ("WaveCheckPoint0"));
		Assert.False (Play.Shown ("WaveCheckPoint1"));
		Play.Run ("wait 4");
		for (int i = 1; i <= 6; i++) {
			Play.Run ("hit Enemy" + i + " 100");
		}
		Play.Run ("go Destination1", "wait 0.1");
		// Reaching the destination after all six kills stores UnlockCheckPoint14 as 1. The restart
		// button does not clear prefs, so the restart starts at Destination1 with the second
		// checkpoint's wave.
		Assert.Equal (1, PlayerPrefs.GetInt ("UnlockCheckPoint14"));
		Play.Run ("click UIHandler RestartButtonClicked", "wait 5.1");
		Assert.Equal (Play.Find ("Destination1").transform.localPosition, Play.Find ("Player").transform.localPosition);
		Assert.False (Play.Shown ("WaveCheckPoint0"));
		Assert.True (Play.Shown ("WaveCheckPoint1"));
	}

	[Fact]
	public void FinishZonesCompleteOnlyAfterEveryCheckpoint ()
	{
		Play.Begin (0);
		// The finish warns while the task is incomplete. Checkpoint1, entered before Checkpoint2,
		// stays shown.
		Play.Run ("enter Checkpoint1", "enter CheckpointFinish");
		Assert.Equal ("You Are Required to Complete Your Task", Play.Text ("WarningText"));
		Assert.True (Play.Shown ("Checkpoint1"));
		Play.Run ("enter Checkpoint2", "enter CheckpointFinish", "wait 2.1");
		Assert.False (Play.Shown ("Checkpoint2"));
		Assert.False (Play.Shown ("LevelCompleteDialogue"));
		// The finish completes only after Checkpoint1 is entered again after Checkpoint2.
		Play.Run ("enter Checkpoint1", "enter CheckpointFinish", "wait 2.1");
		Assert.True (Play.Shown ("LevelCompleteDialogue"));
		Play.Begin (0);
		// Water after the plain finish must not turn the completed level into a fail.
		Play.Run ("enter Finish", "enter Water", "wait 2.1");
		Assert.True (Play.Shown ("LevelCompleteDialogue"));
		Assert.False (Play.Shown ("LevelFailDialogue"));
	}

	[Fact]
	public void RiverFailsFadesAndReloadsTheLevel ()
	{
		Play.Begin (0);
		// The river fails the level and hides the player. After 50 seconds the reload fade's alpha
		// is about half; after 100.1 seconds the player is back and the fail is cleared.
		Play.Run ("enter River", "wait 50");
		Assert.Equal ("You were supposed to Complete the task without getting into the river", Play.Text ("LevelFailText"));
		Assert.False (Play.Shown ("Player"));
		Assert.InRange (Play.Get<UnityEngine.UI.Image> ("LevelLoadFade(Clone)").color.a, 0.45f, 0.55f);
		Play.Run ("wait 50.1");
		Assert.True (Play.Shown ("Player"));
		Assert.False (MyGlobalVariables.isLevelFailed);
	}

	[Fact]
	public void SpottedAlertsAtMostFiveMoreEnemiesAndFails ()
	{
		Play.Begin (13);
		// On level 13, being spotted sets the guard hunting. Exactly five AIs get attack range 40,
		// while Friend1 keeps 20, and the Spotted trigger's renderer is turned off.
		Play.Run ("wait 11.1", "enter Spotted");
		Assert.True (Play.Get<AI> ("Guard").huntPlayer);
		Assert.Equal (5, EngineStandIn.objects.Count (o => o.GetComponent<AI> () != null && o.GetComponent<AI> ().attackRange == 40));
		Assert.Equal (20, Play.Get<AI> ("Friend1").attackRange);
		Assert.Equal ("Oh! You've been caught.", Play.Text ("LevelFailText"));
		Assert.False (Play.Find ("Spotted").GetComponent<MeshRenderer> ().enabled);
	}

	[Fact]
	public void WarningsShowTheirKindAndDoorsOpenOnce ()
	{
		// Each pair is a trigger object and the warning text expected when it is entered.
		string[][] alerts = {
			new [] { "ExplosiveAlert", "Beware from Explosive!" },
			new [] { "GunAlert", "Beware from Gun Shoot!" },
			new [] { "BoundaryAlert", "Restricted Area! Don't go away." }
		};
		Play.Begin (0);
		foreach (string[] alert in alerts) {
			Play.Run ("enter " + alert [0]);
			Assert.Equal (alert [1], Play.Text ("WarningText"));
			Assert.True (Play.Shown ("WarningBar"));
		}
		// After the warnings the bar's animation is logged. Entering the doors twice must log
		// exactly one door animation.
		Play.Run ("wait 3.1", "enter Doors", "enter Doors");
		Assert.True (Play.Logged ("WarningBar plays GoWarningBar"));
		Assert.Single (EngineStandIn.log, line => line == "Door1 plays its animation");
	}
}
