/*
 * On the first player entry into this trigger, records a river fail reason and flags the level
 * failed. It then runs the manager's fail handling, spawns its fade object to fade to black, and
 * turns off the first-person rig.
 */
using UnityEngine;

public class DrownEffect : MonoBehaviour
{
	public GameManager gameManager;
	private bool once;

	void OnTriggerEnter (Collider other)
	{
		if (other.CompareTag ("Player")) {
			if (!once) {
				once = true;
				MyGlobalVariables.gameOverReason = "You were supposed to Complete the task without getting into the river";
				MyGlobalVariables.isLevelFailed = true;
				gameManager.LevelFailHandler ();
				Transform levelLoader = Instantiate (gameManager.levelLoadFadeObj);
				levelLoader.GetComponent<LevelLoadFade> ().FadeAndLoadLevel (Color.black, 100, true);
				gameManager.TurnOffRelatedController ();
			}
		}
	}

}
