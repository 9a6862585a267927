/*
 * Runs the in-level HUD and dialog panels: the health fill, kill and ammo counters, objective,
 * pause, settings, fail, complete and cut-scene panels, and a level countdown. Most handlers
 * toggle panels, tell SoundManager to pause, resume or stop gameplay sound, and set
 * Time.timeScale. Level changes are handed off by writing static fields on MyGlobalVariables and
 * activating the loading object. SetControls and HideBasicControls switch fpControls by fixed
 * indexes up to 14, so that array needs at least 15 entries. A rewarded-video-shown event,
 * subscribed only while enabled, advances to the next level.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
namespace UnityStandardAssets.Characters.FirstPerson
{
	public class UIHandler : MonoBehaviour {

		public GameObject sniperBG;

		public GameObject objDialogue;
		public GameObject pauseDialogue;
		public GameObject settingsDialog;
		public GameObject levelFailDialogue;
		public GameObject levelCompleteDialogue;
		public GameObject cutSceneDialogue;
		public Text objText;

		public GameObject okButton;
		public GameObject resumeText;
		public Text levelFailText;
		public Text levelCompText;
		public Text cutSceneTxt;

		public GameObject loading;
		public GameObject goToNextPosition;
		public GameObject[] fpControls;
		public GameObject[] extraControls;
		public Image fire1stPerson;

		/// <summary>
		/// Set only by SetZoomSlider; while false, SetControls and HideBasicControls keep
		/// fpControls[5] hidden.
		/// </summary>
		bool enableZoomSlider;
		bool noReload;
		public SoundManager soundManager;
		public GameManager gameManager;

		public Image healthFiller;
		public Text criminalCountText;
		public Text bulletCountText;

		public Text timeText;
		/// <summary>
		/// The 45-second default is overwritten from levelTimeArr before OkButtonClicked or
		/// setLevelTimer starts the countdown.
		/// </summary>
		float time = 45f;
		public GameObject warningBar;
		public Text warningText;
		public GameObject fadeOutSheet;
		public GameObject touchSprite;

		public GameObject watchVideoBtn;

		void OnEnable()
		{
			ConsoliAds.onRewardedVideoAdShownEvent += showRewardedVideo;
		}

		void OnDisable()
		{
			// Unsubscribing here stops the static event from calling this component once it is
			// disabled.
			ConsoliAds.onRewardedVideoAdShownEvent -= showRewardedVideo;
		}

		/// <summary>
		/// Runs when a rewarded video has been shown and moves to the next level by the same path
		/// as the Next button, click sound included.
		/// </summary>
		public void showRewardedVideo()
		{
			NextButtonClicked ();
		}

		void Awake()
		{
			// Controls start hidden; OkButtonClicked, ResumeCoroutine, ResumeIt or switchControls
			// show them again.
			SetControls (false);
		}
			
		void Start () {
			if (PlayerPrefs.GetInt(MyGameConstants.noReload) == 1) {
				noReload = true;
			}
			UpdateCriminalCount ();
		}
		public void UpdateHealthBar(float hitPoints)
		{
			// hitPoints is on a 0–100 scale, so 35 gives a fill of 0.35.
			healthFiller.fillAmount = hitPoints / 100;
		}
		public void UpdateCriminalCount()
		{
			// The text is the enemyDeathCount field, a slash, then the value of EnemyDeathCount();
			// 3 and 10 give "3/10".
			criminalCountText.text = MyGlobalVariables.enemyDeathCount+"/"+MyGlobalVariables.EnemyDeathCount ();
		}
		public void UpdateBulletsInMagzine(int bulletsLeft, int bulletsInMagzine)
		{
			bulletCountText.text = bulletsLeft+"/"+bulletsInMagzine;
		}
		public void ShowObjectiveDialogue()
		{
			StartCoroutine (ShowObjective ());
		}

        IEnumerator ShowObjective()
        {
            // The wait uses scaled time, so timeScale is set to 0 only after it ends; the panel
            // stays up until OkButtonClicked restores timeScale 1.
            yield return new WaitForSeconds(1f);
            objText.text = MyGlobalVariables.objectiveTexts[MyGlobalVariables.currentLevel];
            objDialogue.SetActive(true);
            soundManager.PauseGP();
            Time.timeScale = 0;
        }

		/// <summary>
		/// In first-person mode every fpControls entry is set to val, then fixed indexes are forced
		/// off; index 5 stays on only if the zoom slider is enabled, and from level 10 indexes 4
		/// and 7 follow val, with 14 too on level 14. In third-person mode fpControls is left
		/// untouched. extraControls always follow val.
		/// </summary>
		public void SetControls(bool val)
		{
			if (!MyGlobalVariables.Is3rdPerson ())
			{
				for (int i = 0; i < fpControls.Length; i++) {
					fpControls [i].SetActive (val);
				}
				fpControls [0].SetActive (false);
			fpControls[4].SetActive(false);
				fpControls [6].SetActive (false);
				fpControls [7].SetActive (false);
				fpControls [8].SetActive (false);
				fpControls [12].SetActive (false);
				fpControls [13].SetActive (false);
                fpControls[14].SetActive(false);

                if (!enableZoomSlider) {
					fpControls [5].SetActive (false);
				}

				if (MyGlobalVariables.currentLevel >= 10) {
					if (MyGlobalVariables.currentLevel == 14) {
						fpControls [14].SetActive (val);
					}
					fpControls [7].SetActive (val);
				fpControls [4].SetActive(val);
				}
			}
			for (int i = 0; i < extraControls.Length; i++) {
				extraControls [i].SetActive (val);
			}
		}
		/// <summary>
		/// Unlike SetControls this ignores third-person mode and leaves extraControls alone; index
		/// 14 follows val after level 5, index 4 for levels 10 to 14, and index 6 ends shown even
		/// when val is false.
		/// </summary>
		public void HideBasicControls(bool val)
		{
			for (int i = 0; i < fpControls.Length; i++) {
				fpControls [i].SetActive (val);
			}
			fpControls[4].SetActive(false);
			fpControls [6].SetActive (false);
			fpControls [7].SetActive (false);
			fpControls [8].SetActive (false);
			fpControls [12].SetActive (false);
			fpControls [13].SetActive (false);
            fpControls[14].SetActive(false);
            if (!enableZoomSlider) {
				fpControls [5].SetActive (false);
			}
			if (MyGlobalVariables.currentLevel > 5) {
				fpControls [14].SetActive (val);
			}
			if (MyGlobalVariables.currentLevel >= 10 && MyGlobalVariables.currentLevel <= 14) {
				fpControls [4].SetActive (val);
			}
			fpControls [6].SetActive(true); 
		}
		public void SetZoomSlider(bool val)
		{
			// Stored so later SetControls and HideBasicControls calls keep the slider's state.
			enableZoomSlider = val;
			fpControls [5].SetActive (val);
		}
		/// <summary>
		/// Reopens the objective panel without its OK button and without pausing time; ObjectiveUp
		/// closes it.
		/// </summary>
		public void ObjectiveDown()
		{
			soundManager.PlayButtonClickedSound ();
			objText.text = MyGlobalVariables.objectiveTexts [MyGlobalVariables.currentLevel];
			okButton.SetActive (false);
			objDialogue.SetActive (true);
		}
		public void ObjectiveUp()
		{
			objDialogue.SetActive (false);
		}

		public void PauseButtonClicked() 
		{
			soundManager.PlayButtonClickedSound ();
			soundManager.PauseGP ();
			MyGlobalVariables.isLevelPaused = true;
			SetControls (false);
			pauseDialogue.SetActive(true);
			ConsoliGSSUtills.showAd(3);
			// Time is slowed to 0.00001 rather than stopped, which ResumeCoroutine's tiny waits
			// depend on.
			Time.timeScale = 0.00001f;
		}

		public void OkButtonClicked()
		{
			soundManager.PlayButtonClickedSound ();
			soundManager.ResumeGP ();
			Time.timeScale = 1;
			objDialogue.SetActive (false);
			// cutScenes is indexed by currentLevel; a non-null entry keeps controls hidden and
			// opens the cut-scene panel instead of starting play.
			if (gameManager.cutScenes [MyGlobalVariables.currentLevel] != null) {
				SetControls (false);
				cutSceneDialogue.SetActive (true);
			} else {
				SetControls (true);
				// Only a positive time limit starts the countdown and shows fpControls[12].
				if (MyGlobalVariables.levelTimeArr [MyGlobalVariables.currentLevel] > 0) {
					time = MyGlobalVariables.levelTimeArr [MyGlobalVariables.currentLevel];
					StartCoroutine (ShowTimer ());
					fpControls [12].SetActive (true);
				}
			}
		}

		/// <summary>
		/// Unlike OkButtonClicked this starts the countdown for any value: 0 shows once and fails
		/// after one second, a negative value fails at once. Each call adds another coroutine on
		/// the shared time field.
		/// </summary>
		public void setLevelTimer()
		{
			time = MyGlobalVariables.levelTimeArr [MyGlobalVariables.currentLevel];
			StartCoroutine (ShowTimer ());
		}
		IEnumerator ShowTimer()
		{
			// Counts down in scaled seconds and includes 0, so a limit of 45 shows 45 down to 0
			// and fails about 46 seconds later; the text turns red below 10.
			while (time >= 0) {
				if (time < 10) {
					timeText.color = Color.red;
				}
				timeText.text = gameManager.ToMinuteSeconds (time);
				yield return new WaitForSeconds (1);
				time -=  1;
			}
				// The reason and fail flag are set before LevelFailHandler runs.
				MyGlobalVariables.gameOverReason = "Times Up! Try to complete the task in the provided time.";
				MyGlobalVariables.isLevelFailed = true;
			gameManager.LevelFailHandler ();
		}

		public void SettingsButtonClicked()
		{
			soundManager.PlayButtonClickedSound ();
			settingsDialog.SetActive (true);
		}


		public void ResumeButtonClicked()
		{
			soundManager.PlayButtonClickedSound ();
			pauseDialogue.SetActive (false);
			resumeText.SetActive (true);
			StartCoroutine (ResumeCoroutine());
		}

		IEnumerator ResumeCoroutine()
		{
			// While paused timeScale is 0.00001, so each 0.00001-second scaled wait lasts about
			// one real second, giving a 3, 2, 1, Go countdown before timeScale returns to 1.
			yield return new WaitForSeconds (0.00001f);
			resumeText.GetComponent <Animation>().Play ();
			resumeText.GetComponent <Text>().text = "3";
			yield return new WaitForSeconds (0.00001f);
			resumeText.GetComponent <Text>().text = "2";
			yield return new WaitForSeconds (0.00001f);
			resumeText.GetComponent <Text>().text = "1";
			yield return new WaitForSeconds (0.00001f);
			resumeText.GetComponent <Text>().text = "Go";
			yield return new WaitForSeconds (0.00001f);
			resumeText.SetActive (false);
			resumeText.GetComponent <Text>().text = string.Empty;
			SetControls (true);
			MyGlobalVariables.isLevelPaused = false;
			Time.timeScale = 1;
			soundManager.ResumeGP ();
		}
		/// <summary>
		/// Same final steps as ResumeCoroutine, without the countdown or click sound.
		/// </summary>
		public void ResumeIt()
		{
			resumeText.SetActive (false);
			resumeText.GetComponent <Text>().text = string.Empty;
			SetControls (true);
			MyGlobalVariables.isLevelPaused = false;
			Time.timeScale = 1;
			soundManager.ResumeGP ();
		}
		public void RestartButtonClicked()
		{
			soundManager.PlayButtonClickedSound ();
			Time.timeScale = 1;
			// Reloads scene 2 with shouldSkip set and without changing currentLevel here.
			MyGlobalVariables.shouldSkip = true;
			MyGlobalVariables.sceneToLoad = 2;
			MyGlobalVariables.Reset ();
			loading.SetActive (true);
		}
		public void HomeButtonClicked()
		{
			soundManager.PlayButtonClickedSound ();
			MyGlobalVariables.levelFailCounter = 0;
			Time.timeScale = 1;
			ConsoliGSSUtills.showAd (1);
			MyGlobalVariables.shouldSkip = false;
			MyGlobalVariables.sceneToLoad = 1;
			MyGlobalVariables.Reset ();
			loading.SetActive (true);
		}
		public void NextButtonClicked()
		{
			soundManager.PlayButtonClickedSound ();
			MyGlobalVariables.levelFailCounter = 0;
			Time.timeScale = 1;
			MyGlobalVariables.shouldSkip = false;
			// Past the last level scene 1 is loaded; with totalLevels 15, finishing index 14 makes
			// currentLevel 15.
			MyGlobalVariables.currentLevel = MyGlobalVariables.currentLevel + 1;
			MyGlobalVariables.Reset ();
			if (MyGlobalVariables.currentLevel < MyGlobalVariables.totalLevels) 
			{
				MyGlobalVariables.sceneToLoad = 2;
			} 
			else 
			{
				MyGlobalVariables.sceneToLoad = 1;
			}
			loading.SetActive (true);
		}

		public void ShowLevelCompleteDialogue()
		{
			soundManager.StopGP ();
			soundManager.PlayLevelComplete ();
			// Unlocks the next level only when the current one is the highest unlocked, so replays
			// unlock nothing.
			if (MyGlobalVariables.currentLevel == PlayerPrefs.GetInt (MyGameConstants.levelsUnlocked)) {
				PlayerPrefs.SetInt (MyGameConstants.levelsUnlocked, (PlayerPrefs.GetInt (MyGameConstants.levelsUnlocked) + 1));
			}
			if (PlayerPrefs.GetInt (MyGameConstants.coins) <= 10000) {
				// Reward is 150 plus 30 per level index, so index 4 gives 270; it is paid while
				// stored coins are at most 10000, so one reward can push the total past it.
				PlayerPrefs.SetInt (MyGameConstants.coins, (PlayerPrefs.GetInt (MyGameConstants.coins) + 150 + (MyGlobalVariables.currentLevel*30)));
			}
			// The integer Range excludes its upper bound, giving 0, 1 or 2.
			int randomIndex = Random.Range (0, 3);
			if (randomIndex == 0) {
				MyGlobalVariables.gameOverReason = "Great Job Sergeant Major!";
			} else if (randomIndex == 1) {
				MyGlobalVariables.gameOverReason = "That's how A Solider Performs";
			} else {
				MyGlobalVariables.gameOverReason = "Task Completed! Great Job";
			}
			levelCompText.text = MyGlobalVariables.gameOverReason;
			levelCompleteDialogue.SetActive (true);
			// Invoke looks the method up by name one scaled second later, so the string must match
			// the method.
			Invoke ("DisplayADAndLogEventLevelComplete", 1);
		}

		void DisplayADAndLogEventLevelComplete() 
		{
			ConsoliGSSUtills.logScreen ("Level " + (MyGlobalVariables.currentLevel + 1) + " Completed");
			ConsoliGSSUtills.showAd (2);
		}

		public void ShowLevelFailDialogue()
		{
			MyGlobalVariables.levelFailCounter = MyGlobalVariables.levelFailCounter + 1;
			// The counter grows on each fail and is cleared by Home and Next; after level 3 the
			// watch-video button shows on every second fail.
			if (MyGlobalVariables.currentLevel > 3 && MyGlobalVariables.levelFailCounter % 2 == 0) {
				watchVideoBtn.SetActive (true);
			} else {
				watchVideoBtn.SetActive (false);
			}
			soundManager.StopGP ();
			soundManager.PlayLevelFail ();
			SetControls (false);
			levelFailText.text = MyGlobalVariables.gameOverReason;
			levelFailDialogue.SetActive (true);
			gameManager.StopEnemyShooting ();
			Invoke ("DisplayADAndLogEventLevelFail", 1);
		}
		//show ad and log event after some seconds
		void DisplayADAndLogEventLevelFail() 
		{
			ConsoliGSSUtills.logScreen ("Level " + (MyGlobalVariables.currentLevel + 1) + " Failed");
			ConsoliGSSUtills.showAd (2);
		}

		public void ShowWarning()
		{
			warningText.text = "You Are Required to Complete Your Task";
			warningBar.SetActive (true);
			soundManager.DialogueBoxSound ();
			StartCoroutine (HideWarningBar ());
		}
		public void ShowWarning(string warningTxt)
		{
			warningText.text = warningTxt;
			warningBar.SetActive (true);
			soundManager.DialogueBoxSound ();
			StartCoroutine (HideWarningBar ());
		}
		/// <summary>
		/// After three seconds the bar plays its GoWarningBar animation; it is not deactivated
		/// here.
		/// </summary>
		IEnumerator HideWarningBar()
		{
			yield return new WaitForSeconds (3);
			warningBar.GetComponent<Animation> ().Play ("GoWarningBar");
			soundManager.DialogueBoxSound ();
		}

		public void switchControls()
		{
			// Flips the current level's third-person flag, then calls SetControls(true) to show
			// the controls again.
			MyGlobalVariables.is3rdPesonArr [MyGlobalVariables.currentLevel] = !MyGlobalVariables.is3rdPesonArr [MyGlobalVariables.currentLevel];
			SetControls (true);
		}
		public void SkipCutScene()
		{
			soundManager.PlayButtonClickedSound ();
			// Expects the current level's cut-scene object to exist and carry a
			// CutSceneController.
			gameManager.cutScenes [MyGlobalVariables.currentLevel].GetComponent <CutSceneController> ().FinishCutScene ();
		}

		public void WatchVideoToSkipLevel()
		{
			// The result arrives through the rewarded-video event subscribed in OnEnable.
			ConsoliGSSUtills.showRewardedVideo ();
		}
	}
}
