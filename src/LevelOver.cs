/*
 * On player entry, disables this object's BoxCollider, records a water reason, flags the level
 * failed and runs fail handling.
 */
using UnityEngine;

public class LevelOver : MonoBehaviour
{
	public GameManager gameManager;
	void OnTriggerEnter (Collider other)
	{	
		Debug.Log (other.tag + " " + other.name);
		if (other.tag == "Player") {
			GetComponent<BoxCollider> ().enabled = false;
			MyGlobalVariables.gameOverReason = "Drooped into the water!";
			MyGlobalVariables.isLevelFailed = true;
			gameManager.LevelFailHandler ();
		}

	}
}
