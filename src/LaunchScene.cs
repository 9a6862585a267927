/*
 * Loads the scene given by MyGlobalVariables.sceneToLoad in the background, holds back activation,
 * and lets it switch in after a fixed five-second wait.
 */
using UnityEngine;
using System.Collections;

public class LaunchScene : MonoBehaviour
{
	AsyncOperation async;
	// Use this for initialization
	void Start ()
	{
		StartCoroutine (LoadSceneRequest ());
	}

	IEnumerator LoadSceneRequest ()
	{
		async = Application.LoadLevelAsync (MyGlobalVariables.sceneToLoad);
		async.allowSceneActivation = false;
		yield return new WaitForSeconds (5.0f);
		LoadScene ();
	}

	void LoadScene()
	{
		async.allowSceneActivation = true;
	}
}
