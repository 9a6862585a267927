/*
 * On player entry, switches off this object's mesh collider and renderer and sets the linked enemy
 * hunting. It flags the level failed with a caught reason, alerts Flesh-tagged AIs of faction 2 or
 * higher, then runs fail handling.
 */
using UnityEngine;

public class EnemyActivated : MonoBehaviour
{
	public Transform currentEnemy;
	public GameManager gameManager;

	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player") {
			GetComponent<MeshCollider> ().enabled = false;
			GetComponent<MeshRenderer> ().enabled = false;
			currentEnemy.GetComponent<AI> ().huntPlayer = true;
			MyGlobalVariables.gameOverReason = "Oh! You've been caught.";
			MyGlobalVariables.isLevelFailed = true;

			int count = 0;
			foreach (GameObject g1 in GameObject.FindGameObjectsWithTag("Flesh")) {
				AI ai = g1.GetComponent<AI> ();
				if (ai.factionNum >= 2) {
					ai.huntPlayer = true;
					ai.attackRange = 40;
					ai.listenRange = 40;
					count++;
					// Stops after the fifth matching AI, so any further ones keep their own
					// ranges.
					if (count >= 5) {
						break;
					}
				}
			}


			gameManager.LevelFailHandler ();
		}
	}
}
