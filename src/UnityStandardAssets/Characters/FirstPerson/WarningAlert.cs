/*
 * Shows a one-time warning through the GameManager's UIHandler when a Player-tagged collider
 * enters this trigger, with the message chosen by currentAlert. Disabling the BoxCollider on first
 * entry stops it from firing again.
 */
using UnityEngine;
namespace UnityStandardAssets.Characters.FirstPerson
{
	public class WarningAlert : MonoBehaviour 
	{
		public GameManager gameManager;
		public bool isGunAlert;
		public AlertType currentAlert;
		public enum AlertType
		{
			Explosive,
			Gugs,
			OutOfBoundary
		}
		void OnTriggerEnter (Collider other) 
		{
			if (other.tag == "Player") {
                GetComponent<BoxCollider>().enabled = false;
				if (currentAlert == AlertType.Gugs) {
					gameManager.uiHandlerScript.ShowWarning ("Beware from Gun Shoot!");
				} else if (currentAlert == AlertType.Explosive) {
					gameManager.uiHandlerScript.ShowWarning ("Beware from Explosive!");
				} else if (currentAlert == AlertType.OutOfBoundary) {
					gameManager.uiHandlerScript.ShowWarning ("Restricted Area! Don't go away.");
				}
			}
        }
    }
}
