using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Fades the full-screen Image on this object to a colour, then may load the level again.
/// </summary>
public class LevelLoadFade : MonoBehaviour
{
	public void FadeAndLoadLevel (Color color, float fadeLength, bool reloadLevel)
	{
		StartCoroutine (Fade (color, fadeLength, reloadLevel));
	}

	IEnumerator Fade (Color color, float fadeLength, bool reloadLevel)
	{
		Image sheet = GetComponent<Image> ();
		// Scaled time, so a paused game holds the fade.
		for (float time = 0; time < fadeLength; time += Time.deltaTime) {
			sheet.color = new Color (color.r, color.g, color.b, time / fadeLength);
			yield return null;
		}
		sheet.color = color;
		if (reloadLevel) {
			// A new attempt at the level scene, as Restart makes.
			MyGlobalVariables.Reset ();
			Application.LoadLevelAsync (2);
		}
	}
}
