/*
 * Plays the door animations once: at start when openDoors is set, or else when the first
 * Player-tagged collider enters this trigger; the once flag blocks any replay.
 */
using UnityEngine;

public class DoorAnimation : MonoBehaviour
{
	public GameObject door1;
	public GameObject door2;
	public bool openDoors;
	private bool once;
	// Use this for initialization
	void Start ()
	{
		if (openDoors) {
			once = true;
			OpenTheDoors ();		
		}
	}

	private void OpenTheDoors ()
	{
		if (door1) {
			door1.GetComponent<Animation> ().Play ();
		}
		if (door2) {
			door2.GetComponent<Animation> ().Play ();
		}
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.tag.Equals ("Player")) {
			if (!once) {
				once = true;
				OpenTheDoors ();
			}
		}
	}
}
