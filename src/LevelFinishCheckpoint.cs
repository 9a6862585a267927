/*
 * Completes the level at this finish trigger only if every listed Checkpoint has its once flag
 * set. Otherwise it shows a warning and re-arms all checkpoints, so the route must be run again.
 * Repeat warnings are suppressed for ten seconds.
 */
using UnityEngine;
using System.Collections;

public class LevelFinishCheckpoint : MonoBehaviour
{
	public GameManager gameManager;
	private bool once;
	private bool showWarning;
	public Checkpoint[] checkpoints;

	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player") {
			if (!once) {
				if (AreAllCheckpointsCleared ()) {
					once = true;
					MyGlobalVariables.isLevelComplete = true;
					gameManager.LevelCompleteHandler ();
					gameObject.SetActive (false);
				} else if (!showWarning) {
					showWarning = true;
					StartCoroutine (ResetShowWarning ());
					ResetCheckpointsStatus ();
				}
			}
		}
	}

	private bool AreAllCheckpointsCleared ()
	{
		for (int i=0; i<checkpoints.Length; i++) {
			if (!checkpoints [i].once) {
				return false;
			}
		}
		// An empty checkpoints array counts as cleared.
		return true;
	}

	IEnumerator ResetShowWarning ()
	{
		gameManager.uiHandlerScript.ShowWarning ();
		yield return new WaitForSeconds (10f);
		showWarning = false;
	}

	void ResetCheckpointsStatus ()
	{
		for (int i=0; i<checkpoints.Length; i++) {
			checkpoints [i].once = false;
			checkpoints [i].gameObject.SetActive (true);
		}
	}
}
