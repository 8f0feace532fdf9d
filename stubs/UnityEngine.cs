// Stand-in for the Unity engine, which can't run here: only the members that the game's scripts
// call, plus what a host needs to drive them (SendMessage, Time.deltaTime, Input.heldKeys).
// GUI.Label is the stand-in renderer: it writes each label's text as one line to the console.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null);
		}
	}

	public class MonoBehaviour : Object
	{
		public GameObject gameObject { get; internal set; }
	}

	public class GameObject : Object
	{
		public Transform transform = new Transform();
		List<MonoBehaviour> components = new List<MonoBehaviour>();

		public T AddComponent<T>() where T : MonoBehaviour, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : MonoBehaviour
		{
			foreach (MonoBehaviour component in components)
			{
				if (component is T found)
					return found;
			}
			return null;
		}

		// Calls the method of that name, public or not, on each component that has one.
		public void SendMessage(string methodName)
		{
			foreach (MonoBehaviour component in components.ToArray())
			{
				MethodInfo method = component.GetType().GetMethod(methodName,
					BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
				if (method != null)
					method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}
	}

	public class Transform
	{
		public Vector3 position;
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public static Color red { get { return new Color { r = 1f, a = 1f }; } }
		public static Color blue { get { return new Color { b = 1f, a = 1f }; } }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public enum TextAnchor { MiddleLeft }

	public enum KeyCode { Escape }

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public TextAnchor alignment;
		public int fontSize;
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle();
	}

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();

		public static void Label(Rect position, string text)
		{
			System.Console.WriteLine(text);
		}
	}

	public static class Mathf
	{
		public static float Round(float f)
		{
			return (float)System.Math.Round(f);
		}
	}

	public static class Time
	{
		// Set by the host; 0.02 s is the engine's fixed step.
		public static float deltaTime = 0.02f;
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue)
		{
			return ints.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}

		public static void DeleteAll()
		{
			ints.Clear();
		}
	}

	public static class Application
	{
		public static string loadedLevelName = "";

		// Only records the name: the host builds the scene.
		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
		}
	}

	public static class Input
	{
		// The keys that the host holds down.
		public static HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key)
		{
			return heldKeys.Contains(key);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text;
	}
}
