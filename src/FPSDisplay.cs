/*
 * Shows a smoothed frame time and frame rate as text in this object's Text component, refreshed on
 * every GUI pass.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSDisplay : MonoBehaviour
{
	float deltaTime = 0.0f;
	
	void Update ()
	{
		// Exponential moving average: each frame moves 10% toward the latest delta. For example,
		// 0.02 with a new delta of 0.03 becomes 0.021.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
	}
	
	void OnGUI ()
	{

		int w = Screen.width, h = Screen.height;
		
		GUIStyle style = new GUIStyle ();
		
		Rect rect = new Rect (0, 0, w, h * 2 / 100);
		style.alignment = TextAnchor.UpperLeft;
		style.fontSize = h * 2 / 100;
		style.normal.textColor = new Color (0.0f, 0.0f, 0.5f, 1.0f);
		
		float msec = deltaTime * 1000.0f;
		float fps = 1.0f / deltaTime;
		string text = string.Format ("{0:0.0} ms ({1:0.} fps)", msec, fps);

		GetComponent<Text> ().text = text;
	}
}
