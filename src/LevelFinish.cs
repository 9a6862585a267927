/*
 * On the first player entry, flags the level complete, runs completion handling, and deactivates
 * this trigger.
 */
using UnityEngine;

public class LevelFinish : MonoBehaviour
{
	public GameManager gameManager;
	private bool once;

	void OnTriggerEnter (Collider other)
	{
		if (other.CompareTag ("Player")) {
			if (!once) {
				once = true;
				MyGlobalVariables.isLevelComplete = true;
				gameManager.LevelCompleteHandler ();
				gameObject.SetActive (false);
			}
		}
	}

}
