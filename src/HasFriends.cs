/*
 * At start, moves each child of friends to the local position and rotation of the same-index child
 * of friendsPos.
 */
using UnityEngine;

public class HasFriends : MonoBehaviour
{
	public Transform friends;
	public Transform friendsPos;

	void Start ()
	{
		for (int i = 0; i < friends.childCount; i++) {
			friends.GetChild (i).localPosition = friendsPos.GetChild (i).localPosition;
			friends.GetChild (i).localEulerAngles = friendsPos.GetChild (i).localEulerAngles;
		}
	}
}
