// Stands in for the Unity engine (UnityEngine.dll): its values, settings and plain components, as
// far as the game's scripts use them. There is no screen or speaker here, so what would be seen or
// heard is printed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static float Distance (Vector3 a, Vector3 b)
		{
			return (float)Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color black { get { return new Color (0, 0, 0); } }

		public static Color red { get { return new Color (1, 0, 0); } }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public enum TextAnchor { UpperLeft }

	public enum KeyCode { Escape }

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState ();
	}

	public static class Screen
	{
		/// <summary>
		/// This is fixed at 1280 by 720 here, whereas Unity reports the actual screen size,
		/// read-only.
		/// </summary>
		public static int width = 1280, height = 720;
	}

	/// <summary>
	/// This is built without a shader here, whereas Unity's Material has no parameterless
	/// constructor.
	/// </summary>
	public class Material : Object
	{
	}

	public static class RenderSettings
	{
		public static Material skybox;
		public static Color ambientLight;
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Input
	{
		public static bool GetKeyDown (KeyCode key)
		{
			return EngineStandIn.keysDown.Contains (key);
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			// A null message throws here, whereas Unity logs it as Null.
			EngineStandIn.Print (message.ToString ());
		}
	}

	/// <summary>
	/// Kept in memory for the run of the program.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		static T Get<T> (string key, T defaultValue)
		{
			object value;
			return values.TryGetValue (key, out value) && value is T ? (T)value : defaultValue;
		}

		public static int GetInt (string key, int defaultValue = 0)
		{
			return Get (key, defaultValue);
		}

		public static void SetInt (string key, int value)
		{
			values [key] = value;
		}

		public static float GetFloat (string key, float defaultValue = 0)
		{
			return Get (key, defaultValue);
		}

		public static void SetFloat (string key, float value)
		{
			values [key] = value;
		}

		public static void DeleteAll ()
		{
			values.Clear ();
		}
	}

	public class AsyncOperation
	{
		internal int scene;
		public bool allowSceneActivation = true;
	}

	public static class Application
	{
		public static void OpenURL (string url)
		{
			EngineStandIn.Print ("OpenURL " + url);
		}

		/// <summary>
		/// Scene index is loaded at the end of a frame where allowSceneActivation is true.
		/// </summary>
		public static AsyncOperation LoadLevelAsync (int index)
		{
			return EngineStandIn.loading = new AsyncOperation { scene = index };
		}
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Collider : Behaviour
	{
	}

	public class BoxCollider : Collider
	{
	}

	public class MeshCollider : Collider
	{
	}

	public class MeshRenderer : Behaviour
	{
	}

	public class Animation : Behaviour
	{
		public void Play ()
		{
			EngineStandIn.Print (name + " plays its animation");
		}

		public void Play (string animation)
		{
			EngineStandIn.Print (name + " plays " + animation);
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;

		void Print (string what, AudioClip sound)
		{
			EngineStandIn.Print (name + " " + what + " " + sound.name + " at volume " + volume);
		}

		public void Play ()
		{
			Print ("plays", clip);
		}

		public void Pause ()
		{
			Print ("pauses", clip);
		}

		public void UnPause ()
		{
			Print ("resumes", clip);
		}

		public void Stop ()
		{
			Print ("stops", clip);
		}

		public void PlayOneShot (AudioClip sound)
		{
			Print ("plays once", sound);
		}
	}
}
