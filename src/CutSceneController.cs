using UnityEngine;
using System.Collections;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// The level's cut scene plays while this object is active, and the enemy controllers hold their
/// releases meanwhile. It ends after its length or when the player skips it.
/// </summary>
public class CutSceneController : MonoBehaviour
{
	public GameManager gameManager;
	public float length = 10f;

	void OnEnable ()
	{
		MyGlobalVariables.isCutSceneEnabled = true;
		StartCoroutine (PlayCutScene ());
	}

	IEnumerator PlayCutScene ()
	{
		yield return new WaitForSeconds (length);
		FinishCutScene ();
	}

	/// <summary>
	/// Starts the level as OkButtonClicked does on levels without a cut scene.
	/// </summary>
	public void FinishCutScene ()
	{
		UIHandler uiHandler = gameManager.uiHandlerScript;
		MyGlobalVariables.isCutSceneEnabled = false;
		gameObject.SetActive (false);
		uiHandler.cutSceneDialogue.SetActive (false);
		uiHandler.SetControls (true);
		if (MyGlobalVariables.levelTimeArr [MyGlobalVariables.currentLevel] > 0) {
			uiHandler.setLevelTimer ();
			uiHandler.fpControls [12].SetActive (true);
		}
	}
}
