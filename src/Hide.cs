/*
 * Deactivates its own GameObject whenever HideIt is called.
 */
using UnityEngine;

public class Hide : MonoBehaviour
{
	public void HideIt ()
	{
		gameObject.SetActive (false);
	}
}
