/*
 * Records that the player passed and hides itself when the Player enters.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour
{
	public bool once;

	void OnTriggerEnter (Collider other)
	{
		if (other.CompareTag ("Player")) {
			once = true;
			gameObject.SetActive (false);
		}
	}
}
