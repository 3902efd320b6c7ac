// A plain stand-in for the Unity engine, written for this project from the scripts' calls: not Unity's code.
// Values, input, camera, 2D ray hits, rendering and sound placeholders, saved settings.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }

		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }

		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color black { get { return new Color(0, 0, 0); } }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color blue { get { return new Color(0, 0, 1); } }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
		public static Color cyan { get { return new Color(0, 1, 1); } }
		public static Color magenta { get { return new Color(1, 0, 1); } }
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;

		public static float Max(float a, float b) { return Math.Max(a, b); }

		public static int Max(int a, int b) { return Math.Max(a, b); }

		public static float Clamp(float value, float min, float max) { return Math.Clamp(value, min, max); }
	}

	public static class Random
	{
		static System.Random s_Random = new System.Random();

		public static void InitState(int seed) { s_Random = new System.Random(seed); }

		/// <summary>An int from min up to, not including, max.</summary>
		public static int Range(int min, int max) { return s_Random.Next(min, max); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { Escape }

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>Input that the host sets for one frame; mousePosition follows the first touch, as on a phone.</summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static List<KeyCode> keys = new List<KeyCode>();

		public static int touchCount { get { return touches.Length; } }

		public static Vector3 mousePosition { get { return touches.Length > 0 ? touches[0].position : new Vector2(); } }

		public static Touch GetTouch(int index) { return touches[index]; }

		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

		internal static void Clear()
		{
			touches = new Touch[0];
			keys.Clear();
		}
	}

	public static class Screen
	{
		public static int width = 960;
		public static int height = 540;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
	}

	public class Camera : Component
	{
		public bool orthographic;
		public float orthographicSize = 5;
		public float fieldOfView = 60;

		public static Camera main
		{
			get
			{
				GameObject[] cameras = GameObject.FindGameObjectsWithTag("MainCamera");
				return cameras.Length > 0 ? cameras[0].GetComponent<Camera>() : null;
			}
		}

		/// <summary>
		/// Orthographic: the screen's centre is the camera's position and half the screen's height is
		/// orthographicSize world units; the ray points into the screen.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 point)
		{
			float unit = 2 * orthographicSize / Screen.height;
			Vector3 centre = transform.position;
			return new Ray {
				origin = new Vector3(centre.x + (point.x - Screen.width / 2f) * unit, centre.y + (point.y - Screen.height / 2f) * unit, centre.z),
				direction = new Vector3(0, 0, 1)
			};
		}
	}

	public class Collider2D : Component
	{
	}

	/// <summary>A box of the given size around its object's position.</summary>
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;

		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		/// <summary>Hits the first active box collider under the ray's origin.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
		{
			foreach (GameObject gameObject in GameObject.s_Scene)
			{
				BoxCollider2D box = gameObject.GetComponent<BoxCollider2D>();
				Vector3 centre = gameObject.transform.position;
				if (box != null && gameObject.activeSelf
					&& Math.Abs(origin.x - centre.x) <= box.size.x / 2 && Math.Abs(origin.y - centre.y) <= box.size.y / 2)
				{
					return new RaycastHit2D { collider = box };
				}
			}
			return new RaycastHit2D();
		}
	}

	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Color color = Color.white;
	}

	public class AudioClip : Object
	{
	}

	/// <summary>Plays nothing: it keeps the clip, the volume and whether Play was called.</summary>
	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying;

		public void Play() { isPlaying = true; }
	}

	/// <summary>Saved settings, kept in a small file in the working folder.</summary>
	public static class PlayerPrefs
	{
		const string FileName = "playerprefs.txt";

		public static int GetInt(string key, int defaultValue)
		{
			return Load().TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> prefs = Load();
			prefs[key] = value;
			List<string> lines = new List<string>();
			foreach (var pref in prefs)
			{
				lines.Add(pref.Key + "=" + pref.Value);
			}
			File.WriteAllLines(FileName, lines);
		}

		static Dictionary<string, int> Load()
		{
			Dictionary<string, int> prefs = new Dictionary<string, int>();
			if (File.Exists(FileName))
			{
				foreach (string line in File.ReadAllLines(FileName))
				{
					string[] pair = line.Split('=');
					prefs[pair[0]] = int.Parse(pair[1]);
				}
			}
			return prefs;
		}
	}

	public static class Application
	{
		/// <summary>Set by Quit: tells the host to end.</summary>
		public static bool quitRequested;

		public static void Quit() { quitRequested = true; }
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool enabled = true;
	}

	public class Text : Component
	{
		public string text = "";
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Set by the host: builds the scene of the given name.</summary>
		public static Action<string> builder;

		/// <summary>Drops the current scene's objects and builds the named one.</summary>
		public static void LoadScene(string sceneName)
		{
			Engine.Clear();
			builder(sceneName);
		}
	}
}
