/*
 * Runs one level. Awake picks the gun and camera smoothing, activates the current level's child
 * object, places the player, shows the objective and rolls the weather. While enabled, it listens
 * to static death, food, archery and player-death events, counts each against totals read from
 * MyGlobalVariables, and runs the complete or fail handler when a total is reached. Wave
 * controllers hand it a destination and released count; once that many required kills are in, the
 * player is turned toward the destination, and LateUpdate resumes the wave on arrival.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.Characters.FirstPerson;

public class GameManager : MonoBehaviour
{
	//Data of First Person Controller
	public GameObject firstPersonData;
	public GameObject fpsPlayer;
	public GameObject fpsCamera;
	public Transform firstPersonPositions;

	public int currentLevel;

	public GameObject levelObject;

	//Environment Effects
	public Material dayMat;
	public Material rainAndSnowMat;
	public GameObject[] cutScenes = new GameObject[MyGlobalVariables.totalLevels];
	public Transform levelLoadFadeObj;
	public UIHandler uiHandlerScript;
	public SoundManager soundManager;
	public PlayerWeapons gunHandler;
	public InputControl inputControlsHandler;
	public GameObject mainCam;
	/// <summary>
	/// True while a released wave must be cleared. releasedCounter is the cumulative released count
	/// from the start of the level, compared against the cumulative required-kill count.
	/// </summary>
	private bool isEnemiesWaveReleased;
	private int releasedCounter;
	public Transform currentDestination;

	#region EventsRegistering

	/// <summary>
	/// The events are static, so each handler added here is removed again in OnDisable. Otherwise a
	/// disabled or destroyed manager would still receive them.
	/// </summary>
	void OnEnable ()
	{
		CharacterDamage.OnEnemyDeath += OnEnemyDeath;
		CharacterDamage.OnFriendDeath += OnFriendDeath;

		BreakableObject.OnEnemyDeath += OnEnemyDeath;
		BreakableObject.OnFriendDeath += OnFriendDeath;
		ExplosiveObject.OnEnemyDeath += OnEnemyDeath;
        
		PickUp.OnFoodEaten += OnFoodEaten;

		ArcheryDamage.OnArcheryHit += OnArcheryHit;

		FPSPlayer.OnPlayerDeath += OnPlayerDeath;
	}

	void OnDisable ()
	{
		CharacterDamage.OnEnemyDeath -= OnEnemyDeath;
		CharacterDamage.OnFriendDeath -= OnFriendDeath;
        
		BreakableObject.OnEnemyDeath -= OnEnemyDeath;
		BreakableObject.OnFriendDeath -= OnFriendDeath;
		ExplosiveObject.OnEnemyDeath -= OnEnemyDeath;

		PickUp.OnFoodEaten -= OnFoodEaten;
        
		ArcheryDamage.OnArcheryHit -= OnArcheryHit;

		FPSPlayer.OnPlayerDeath -= OnPlayerDeath;
		
	}

	#endregion

	void Awake ()
	{
		currentLevel = MyGlobalVariables.currentLevel;
		// Integer Random.Range excludes its maximum, so the random gun is 1 to 4. A positive
		// gunsArr entry for this level replaces it.
		MyGlobalVariables.gunNo = Random.Range (1, 5);

		if (MyGlobalVariables.gunsArr [currentLevel] > 0) {
			MyGlobalVariables.gunNo = MyGlobalVariables.gunsArr [currentLevel];
		}

		// Gun 6 below level 10 gets camera smoothing 1 instead of 0.075. The joystick is turned
		// off below level 10 in any case.
		if (MyGlobalVariables.gunNo == 6 && currentLevel < 10) {
			mainCam.GetComponent<CameraControl> ().camSmoothSpeed = 1f;
			fpsPlayer.GetComponent<InputControl> ().usingJoyStick = false;
		} else {
			mainCam.GetComponent<CameraControl> ().camSmoothSpeed = 0.075f;
		}

		if (currentLevel < 10) {
			fpsPlayer.GetComponent<InputControl> ().usingJoyStick = false;
		}

		Select1stPersonController ();
		SetLevel ();
		uiHandlerScript.ShowObjectiveDialogue ();
		SetEnvironmentEffects ();
		// Stays empty until a wave controller supplies a destination, so LateUpdate does nothing
		// before then.
		currentDestination = null;
	}


	void Update ()
	{
		if ((Input.GetKeyDown (KeyCode.Escape))) {
			if (!uiHandlerScript.loading.activeSelf) {
				uiHandlerScript.PauseButtonClicked ();
			}
		}
	}

	void LateUpdate ()
	{
		// Once the wave is cleared, reaching within 5 units of its destination ends the walk and
		// resumes enemy release; otherwise the player keeps facing it.
		if (currentDestination != null && !isEnemiesWaveReleased && Vector3.Distance (fpsPlayer.transform.localPosition, currentDestination.localPosition) <= 5) {
			currentDestination = null;
			fpsPlayer.GetComponent<InputControl> ().sprintState ("Up");	
			uiHandlerScript.goToNextPosition.SetActive (false);
			uiHandlerScript.touchSprite.SetActive (true);

			// The level's controller is the child at index currentLevel, and whichever of the two
			// controller types it carries gets the resume call.
			if (levelObject.transform.GetChild (currentLevel).GetComponent<EnemyActivationController> () != null) {
				levelObject.transform.GetChild (currentLevel).GetComponent<EnemyActivationController> ().nextWaveActivated ();
			} else if (levelObject.transform.GetChild (currentLevel).GetComponent<EnemyActivationController2> () != null) {
				levelObject.transform.GetChild (currentLevel).GetComponent<EnemyActivationController2> ().nextWaveActivated ();
			}

			fpsPlayer.GetComponent<InputControl> ().sprintState ("Up");
		} else if (currentDestination != null && !isEnemiesWaveReleased) {
			fpsPlayer.transform.LookAt (currentDestination);
		}

	}


	public void SetEnvironmentEffects ()
	{
		// Integer range 0 to 8. The four rain, snow and thunder values get the rain skybox and
		// darker ambient light; every other value gets the day look.
		int weathterIndex = Random.Range (0, 9);

		if (weathterIndex == (int)Weathers.RainWithRainbow || weathterIndex == (int)Weathers.Snow ||
			weathterIndex == (int)Weathers.RainWithThunder || weathterIndex == (int)Weathers.Thunder) {
			RenderSettings.skybox = rainAndSnowMat;

			RenderSettings.ambientLight = new Color (0.5058824f, 0.4705882f, 0.4078431f);
		} else {
			RenderSettings.skybox = dayMat;

			RenderSettings.ambientLight = new Color (0.8941177f, 0.8313726f, 0.7176471f);
		}
	}

	public void SetLevel ()
	{
		// Needs at least totalLevels children, ordered by level index; only the current level's
		// child is left active.
		for (int i = 0; i < MyGlobalVariables.totalLevels; i++) {
			if (currentLevel == i) {
				levelObject.transform.GetChild (i).gameObject.SetActive (true);
			} else {
				levelObject.transform.GetChild (i).gameObject.SetActive (false);
			}
		}
	}

	private void Select1stPersonController ()
	{
		SetWeapon ();

		SpawnAtStartPosition1stPerson ();
		firstPersonData.SetActive (true);
	}

	public void SetWeapon ()
	{
		gunHandler.firstWeapon = MyGlobalVariables.gunNo;
		inputControlsHandler.currentWeapon = gunHandler.firstWeapon;
	}

	public void SpawnAtStartPosition1stPerson ()
	{
		// Level 14 with a nonzero saved checkpoint spawns at destinations[saved - 1] of its
		// second-type controller; for example, a saved 2 uses destinations[1]. Every other case
		// uses the child of firstPersonPositions at index currentLevel.
		if (currentLevel == 14 && PlayerPrefs.GetInt ("UnlockCheckPoint" + MyGlobalVariables.currentLevel, 0) != 0) {
			Debug.Log ("DDDDD:" + levelObject.transform.GetChild (currentLevel).name);
			EnemyActivationController2 enemyActivationController2 = levelObject.transform.GetChild (currentLevel).GetComponent<EnemyActivationController2> ();
			int playerCheckPointIndex = PlayerPrefs.GetInt ("UnlockCheckPoint" + MyGlobalVariables.currentLevel, 1) - 1;
			Transform destinationTr = enemyActivationController2.destinations [playerCheckPointIndex];
			fpsPlayer.transform.localPosition = new Vector3 (destinationTr.localPosition.x, destinationTr.localPosition.y, destinationTr.localPosition.z);
			fpsCamera.transform.eulerAngles = new Vector3 (destinationTr.eulerAngles.x, destinationTr.eulerAngles.y, destinationTr.eulerAngles.z);
		} else {
			fpsPlayer.transform.localPosition = new Vector3 (firstPersonPositions.transform.GetChild (currentLevel).transform.localPosition.x,
			                                                 firstPersonPositions.transform.GetChild (currentLevel).transform.localPosition.y,
			                                                 firstPersonPositions.transform.GetChild (currentLevel).transform.localPosition.z);
			fpsCamera.transform.eulerAngles = new Vector3 (firstPersonPositions.transform.GetChild (currentLevel).transform.eulerAngles.x,
			                                               firstPersonPositions.transform.GetChild (currentLevel).transform.eulerAngles.y,
			                                               firstPersonPositions.transform.GetChild (currentLevel).transform.eulerAngles.z);
		}
	}



	#region Event Handling and The scene changing funcitons

	/// <summary>
	/// Nothing is counted unless EnemyDeathCount() is positive. Only required kills increment
	/// enemyDeathCount, though every kill refreshes the criminal count UI. The kill that brings the
	/// count to the total first sets slow motion at 0.4 and flags the level paused.
	/// </summary>
	void OnEnemyDeath (bool isRequiredEnemy)
	{
		Debug.Log ("OnEnemyDeath (" + isRequiredEnemy + ")");

		if (MyGlobalVariables.EnemyDeathCount () > 0) {

			if (isRequiredEnemy) {
				if (MyGlobalVariables.EnemyDeathCount () - 1 == MyGlobalVariables.enemyDeathCount) {
					Time.timeScale = 0.4f;
					MyGlobalVariables.isLevelPaused = true;
				}
				MyGlobalVariables.enemyDeathCount++;
			}

			uiHandlerScript.UpdateCriminalCount ();

			// If the total is not yet met but a wave is out, the wave ends when the cumulative
			// kill count equals releasedCounter. For example, with a counter of 6, it ends on the
			// sixth required kill of the level. Firing stops, basic controls are unhidden, and the
			// player faces the destination with the go-to-next prompt.
			if (MyGlobalVariables.EnemyDeathCount () == MyGlobalVariables.enemyDeathCount) {
				MyGlobalVariables.isLevelComplete = true;
				LevelCompleteHandler ();
			} else if (isEnemiesWaveReleased)
				if (releasedCounter == MyGlobalVariables.enemyDeathCount) {
					StopFiring ();
					isEnemiesWaveReleased = false;
					releasedCounter = 0;
					uiHandlerScript.HideBasicControls (false);
					fpsPlayer.transform.LookAt (currentDestination);
					uiHandlerScript.goToNextPosition.SetActive (true);
					uiHandlerScript.touchSprite.SetActive (false);
				}
		}
	}

	void OnFriendDeath ()
	{
		Debug.Log ("OnFriendDeath ()");
		MyGlobalVariables.friendDeathCount++;


		// Fails only when the count equals FriendDeathCount() exactly.
		if (MyGlobalVariables.FriendDeathCount () == MyGlobalVariables.friendDeathCount) {
			MyGlobalVariables.gameOverReason = ("You were not supposed to Kill the Civillions.");
			MyGlobalVariables.isLevelFailed = true;
			LevelFailHandler ();
		}
	}

	void OnFoodEaten ()
	{
		Debug.Log ("OnFoodEaten ()");
		if (currentLevel == 6) {
			soundManager.PlayMeatPick ();
		} else {
			soundManager.PlayApplePick ();
		}
		MyGlobalVariables.foodCount++;

		if (MyGlobalVariables.FoodCount () == MyGlobalVariables.foodCount) {
			MyGlobalVariables.isLevelComplete = true;
			LevelCompleteHandler ();
		}
	}

	void OnArcheryHit ()
	{
		Debug.Log ("OnArcheryHit ()");
		MyGlobalVariables.archeryHitCount++;
		if (MyGlobalVariables.ArcheryHitCount () == MyGlobalVariables.archeryHitCount) {
			MyGlobalVariables.isLevelComplete = true;
			LevelCompleteHandler ();
		}
	}

	void OnPlayerDeath ()
	{
		Debug.Log ("OnPlayerDeath ()");
		MyGlobalVariables.gameOverReason = ("You ran out of Health! Come Back and Try again.");
		MyGlobalVariables.isLevelFailed = true;
		LevelFailHandler ();
	}

	public string ToMinuteSeconds (float time)
	{
		// The cast applies before the modulo, and seconds are zero-padded. For example, 125.7
		// gives "2 : 05" and 610 gives "10 : 10".
		int minutes = (int)(time / 60);
		int seconds = (int)time % 60;
		
		if (seconds >= 10)
			return minutes + " : " + seconds;
		else
			return minutes + " : 0" + seconds;
	}

	public void LevelFailHandler ()
	{
		Debug.Log ("LevelFailHandler ()");
		// Acts only when failed and not already complete, so a failure after completion is
		// ignored. The first-person player is stopped only outside third person.
		if (MyGlobalVariables.isLevelFailed && !MyGlobalVariables.isLevelComplete) {

			if (!MyGlobalVariables.Is3rdPerson ()) {
				StopPlayer ();
				StopFiring ();
			}
			uiHandlerScript.ShowLevelFailDialogue ();
		}
	}

	public void LevelCompleteHandler ()
	{
		Debug.Log ("LevelCompleteHandler ()");
		if (!MyGlobalVariables.isLevelFailed && MyGlobalVariables.isLevelComplete) {
			uiHandlerScript.SetZoomSlider (false);
			uiHandlerScript.sniperBG.SetActive (false);
			StartCoroutine (LevelCompleteHandlingRoutine ());
		}
	}

	/// <summary>
	/// WaitForSeconds runs on scaled time. Under the 0.4 slow motion from a last kill, the 2
	/// seconds last about 5 real seconds before timeScale returns to 1 and the dialogue shows.
	/// </summary>
	IEnumerator LevelCompleteHandlingRoutine ()
	{
		uiHandlerScript.SetControls (false);

		if (!MyGlobalVariables.Is3rdPerson ()) {
			StopPlayer ();
			StopFiring ();
		}
		yield return new WaitForSeconds (2f);
		Time.timeScale = 1f;

		uiHandlerScript.ShowLevelCompleteDialogue ();
	}

	private void StopPlayer ()
	{
		fpsPlayer.GetComponent<InputControl> ().joystickValue.joystickUp = true;
	}

	private void StopFiring ()
	{
		fpsPlayer.GetComponent<InputControl> ().fireWeapon_now = false;
		fpsPlayer.GetComponent<InputControl> ().fireHold = false;
		fpsPlayer.GetComponent<InputControl> ().meleePress = false;

		// When a destination is pending, the body is turned toward it and the camera takes the
		// destination's local rotation.
		if (currentDestination != null) {
			for (int i = 0; i < 10; i++) {
				fpsPlayer.transform.LookAt (currentDestination);
				fpsCamera.transform.eulerAngles = currentDestination.localEulerAngles;
			}
		}
	}

	public void StopEnemyShooting ()
	{
		// Applies only in first person above level 10, and deactivates the whole level hierarchy.
		if (!MyGlobalVariables.Is3rdPerson () && currentLevel > 10) {
			levelObject.SetActive (false);
		}
	}

	public void TurnOffRelatedController ()
	{
		firstPersonData.SetActive (false);
	}

	/// <summary>
	/// Called by wave controllers with the cumulative released count. While isReleased is true,
	/// LateUpdate is held off until OnEnemyDeath clears it.
	/// </summary>
	public void setEnemiesWaveReleased (bool isReleased, Transform destination, int currentReleasedCounter)
	{
		isEnemiesWaveReleased = isReleased;
		currentDestination = destination;
		releasedCounter = currentReleasedCounter;
	}

	#endregion
}
