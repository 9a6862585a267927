// The start: builds the level scene on the engine stand-in and lets a player drive it by typed
// commands, one a line, until the end of the input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main (string[] args)
	{
		// An optional first argument picks the level, and 0 is used otherwise; a non-number throws
		// before any scene exists.
		LevelScene.Start (args.Length > 0 ? int.Parse (args [0]) : 0);
		string line;
		while ((line = Console.ReadLine ()) != null) {
			// Each command is echoed before it runs, so the output reads as a transcript.
			Console.WriteLine ("> " + line);
			Run (line);
		}
	}

	static float Number (string text)
	{
		// Invariant culture makes 0.5 parse the same under any system locale.
		return float.Parse (text, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Carries out one command; an unknown command or object prints one error line.
	/// </summary>
	public static void Run (string line)
	{
		// A null separator splits on any whitespace; a blank line gives no words and falls to case
		// null.
		string[] words = line.Split ((char[])null, StringSplitOptions.RemoveEmptyEntries);
		try {
			// Only an active object tagged Player counts; when there is none, go throws and enter
			// reports that the player can't walk in.
			GameObject player = GameObject.FindGameObjectsWithTag ("Player").FirstOrDefault ();
			switch (words.FirstOrDefault ()) {
			case null:
				break;
			case "wait":
				// The wait runs whole frames of 0.02 seconds, rounded half to even: wait 1 runs 50
				// frames, while wait 0.01 gives 0.5, which rounds to 0 and runs none.
				for (int frames = (int)Math.Round (Number (words [1]) / 0.02); frames > 0; frames--) {
					EngineStandIn.Frame (0.02);
				}
				break;
			case "key":
				EngineStandIn.KeyDown ((KeyCode)Enum.Parse (typeof(KeyCode), words [1]));
				break;
			case "show":
				Show ();
				break;
			case "click":
				// The words after the method name join into one text argument, which Call converts
				// to the method's parameter type.
				Target (words).SendMessage (words [2], words.Length > 3 ? string.Join (" ", words.Skip (3)) : null);
				break;
			case "set":
				Target (words).GetComponent<Slider> ().value = Number (words [2]);
				break;
			case "enter":
				GameObject zone = Target (words);
				Collider trigger = zone.GetComponent<Collider> ();
				if (trigger == null || !trigger.enabled || player == null) {
					throw new ArgumentException ("the player can't walk into " + zone.name);
				}
				zone.SendMessage ("OnTriggerEnter", player.GetComponent<Collider> ());
				break;
			case "go":
				player.transform.localPosition = Target (words).transform.localPosition;
				break;
			case "hit":
				Target (words).SendMessage ("ApplyDamage", Number (words [2]));
				break;
			default:
				throw new ArgumentException ("unknown command " + words [0]);
			}
		} catch (Exception e) {
			// Any failure, such as a missing word or a bad number, prints one error line and
			// leaves the input loop running.
			Console.WriteLine ("error: " + e.Message);
		}
	}

	static GameObject Target (string[] words)
	{
		GameObject target = GameObject.Find (words [1]);
		if (target == null) {
			throw new ArgumentException ("no active object named " + words [1]);
		}
		return target;
	}

	static void Show ()
	{
		Console.WriteLine ("scene " + EngineStandIn.scene + ", time scale " + Time.timeScale);
		foreach (GameObject shown in EngineStandIn.objects.Where (o => o.activeInHierarchy)) {
			Text text = shown.GetComponent<Text> ();
			Image image = shown.GetComponent<Image> ();
			Slider slider = shown.GetComponent<Slider> ();
			Console.WriteLine ("  " + shown.name + (text ? " \"" + text.text + "\"" : "") + (image ? " fill " + image.fillAmount : "") + (slider ? " value " + slider.value : ""));
		}
	}
}
