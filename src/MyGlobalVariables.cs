/// <summary>
/// The state of the current level attempt, and the table of the levels, indexed 0 to 14.
/// </summary>
public static class MyGlobalVariables
{
	/// <summary>
	/// Every per-level table below has 15 entries, one for each level from 0 to 14.
	/// </summary>
	public const int totalLevels = 15;

	/// <summary>
	/// This is the index into all the tables; a value outside 0 to 14 makes the accessors below
	/// throw.
	/// </summary>
	public static int currentLevel;
	public static int sceneToLoad;
	public static bool shouldSkip;
	public static int gunNo;
	public static int levelFailCounter;

	/// <summary>
	/// It stays empty until something ends the attempt, and Reset empties it again.
	/// </summary>
	public static string gameOverReason = "";
	public static bool isLevelFailed;
	public static bool isLevelComplete;
	public static bool isLevelPaused;
	public static bool isCutSceneEnabled;
	public static int enemyDeathCount;
	public static int friendDeathCount;
	public static int foodCount;
	public static int archeryHitCount;

	// A positive gun overrides the random one; a positive time makes a timed level.
	public static int[] gunsArr = { 0, 0, 0, 0, 0, 6, 0, 0, 0, 0, 0, 0, 0, 0, 0 };
	public static bool[] is3rdPesonArr = new bool[totalLevels];
	/// <summary>
	/// Levels 3, 7 and 10 are timed, at 45, 60 and 90 seconds; FinishCutScene starts the timer only
	/// where the entry is positive.
	/// </summary>
	public static float[] levelTimeArr = { 0, 0, 0, 45, 0, 0, 0, 60, 0, 0, 90, 0, 0, 0, 0 };
	/// <summary>
	/// LevelScene builds this many enemies; levels 6 and 8 have 0, because their goals are food and
	/// archery.
	/// </summary>
	static int[] enemyTargets = { 3, 4, 4, 3, 4, 3, 0, 5, 0, 5, 6, 6, 6, 10, 8 };
	/// <summary>
	/// Level 9's entry is 2, as its objective text says.
	/// </summary>
	static int[] friendLimits = { 0, 0, 0, 0, 1, 0, 0, 0, 0, 2, 0, 0, 1, 0, 0 };
	static int[] foodTargets = { 0, 0, 0, 0, 0, 0, 3, 0, 0, 0, 0, 0, 0, 0, 0 };
	static int[] archeryTargets = { 0, 0, 0, 0, 0, 0, 0, 0, 5, 0, 0, 0, 0, 0, 0 };

	public static string[] objectiveTexts = {
		"Kill the 3 criminals hiding in the village.",
		"Kill the 4 criminals guarding the bridge.",
		"Kill the 4 criminals at the farm.",
		"Kill the 3 criminals within 45 seconds.",
		"Kill the 4 criminals. Do not kill the civilian.",
		"Kill the 3 criminals with your rifle.",
		"You are starving: eat 3 pieces of meat.",
		"Kill the 5 criminals within 60 seconds.",
		"Hit the archery target 5 times.",
		"Kill the 5 criminals. Killing 2 civilians fails the mission.",
		"Kill the 6 criminals within 90 seconds.",
		"Kill the 6 criminals at the harbour.",
		"Kill the 6 criminals. Do not kill the civilian.",
		"Kill the 10 criminals in the forest.",
		"Kill the 8 criminals, checkpoint by checkpoint."
	};

	/// <summary>
	/// Each accessor reads its table at currentLevel; for example, level 13 gives 10 enemies.
	/// </summary>
	public static int EnemyDeathCount ()
	{
		return enemyTargets [currentLevel];
	}

	public static int FriendDeathCount ()
	{
		return friendLimits [currentLevel];
	}

	public static int FoodCount ()
	{
		return foodTargets [currentLevel];
	}

	public static int ArcheryHitCount ()
	{
		return archeryTargets [currentLevel];
	}

	public static bool Is3rdPerson ()
	{
		return is3rdPesonArr [currentLevel];
	}

	/// <summary>
	/// Clears one attempt; levelFailCounter, currentLevel, sceneToLoad and shouldSkip stay.
	/// </summary>
	public static void Reset ()
	{
		// LevelLoadFade calls this just before it loads scene 2 again, so the rebuilt level starts
		// from zero counts.
		enemyDeathCount = 0;
		friendDeathCount = 0;
		foodCount = 0;
		archeryHitCount = 0;
		isLevelFailed = false;
		isLevelComplete = false;
		isLevelPaused = false;
		isCutSceneEnabled = false;
		gameOverReason = "";
	}
}
