// Stand-in for the Unity engine (UnityEngine): math, time, input, application, resources, audio and small components.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z = 0f) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		/// <summary>
		/// When either vector is zero this divides by zero and returns NaN; Unity returns a finite
		/// angle instead.
		/// </summary>
		public static float Angle(Vector3 from, Vector3 to)
		{
			double cos = (from.x * to.x + from.y * to.y + from.z * to.z) / (from.magnitude * to.magnitude);
			return (float)(Math.Acos(Math.Max(-1.0, Math.Min(1.0, cos))) * 180.0 / Math.PI);
		}
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0); } }
		public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f); } }
	}

	public static class Random
	{
		static readonly System.Random s_random = new System.Random();
		public static int Range(int min, int max) { return max <= min ? min : s_random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)s_random.NextDouble() * (max - min); }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Screen
	{
		public static bool showCursor { get; set; }
		/// <summary>
		/// Always 1280 here; Unity reports the current screen or window width.
		/// </summary>
		public static int width { get { return 1280; } }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return Environment.MachineName + "-" + Environment.UserName; } }
		public static string deviceName { get { return Environment.MachineName; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}

	public enum KeyCode
	{
		None, Return, Escape, Pause, Menu, LeftShift, RightShift, UpArrow, DownArrow, LeftArrow, RightArrow,
		Alpha7, B, T, Joystick1Button0, Joystick1Button1, Joystick1Button2, Joystick1Button3,
		Joystick1Button8, Joystick1Button9, Joystick1Button12,
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.s_keys.Contains(key); }
		/// <summary>
		/// Reads the same set as GetKeyDown, so a key counts as released in the very frame it is
		/// pressed; Unity reports the release in the frame the key goes up.
		/// </summary>
		public static bool GetKeyUp(KeyCode key) { return Engine.s_keys.Contains(key); }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = string.Empty;
		public static string persistentDataPath { get; set; } = "data";
		public static void LoadLevel(string name) { Engine.LoadLevelAtFrameEnd(name); }
		public static void LoadLevelAsync(string name) { Engine.LoadLevelAtFrameEnd(name); }
		public static void Quit() { Engine.QuitAll(); }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();
		/// <summary>
		/// Values live only in memory for this process; Unity writes PlayerPrefs to disk, so they
		/// survive a restart.
		/// </summary>
		public static int GetInt(string key, int defaultValue) { return s_values.TryGetValue(key, out object v) ? (int)v : defaultValue; }
		public static float GetFloat(string key, float defaultValue) { return s_values.TryGetValue(key, out object v) ? (float)v : defaultValue; }
		public static void SetFloat(string key, float value) { s_values[key] = value; }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class AudioClip : Object { }

	// 资源: Resources 文件夹下的文件, 文本为 TextAsset, 其余为 AudioClip
	public static class Resources
	{
		static readonly string[] s_textTypes = { ".csv", ".txt", ".json" };

		public static Object[] LoadAll(string path)
		{
			string dir = Path.Combine(Engine.ResourcesRoot, path);
			if (!Directory.Exists(dir)) return new Object[0];
			return Directory.GetFiles(dir).OrderBy(f => f).Select(Load).ToArray();
		}
		public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path).OfType<T>().ToArray(); }
		public static void UnloadUnusedAssets() { }

		static Object Load(string file)
		{
			string name = Path.GetFileNameWithoutExtension(file);
			if (s_textTypes.Contains(Path.GetExtension(file))) return new TextAsset { name = name, text = File.ReadAllText(file) };
			return new AudioClip { name = name };
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go ? go.GetComponent<Camera>() : null;
			}
		}
	}

	public class AudioListener : Behaviour { }

	// 声音: 没有声卡, 播放时在控制台打印片段名
	public class AudioSource : Behaviour
	{
		public float pitch = 1f, volume = 1f;
		public bool loop;
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; Console.WriteLine("[bgm] play"); }
		public void Pause() { isPlaying = false; Console.WriteLine("[bgm] pause"); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { Console.WriteLine("[sound] " + clip.name); }
	}

	public class Animator : Behaviour
	{
		public void SetTrigger(string name) { }
	}

	public class BoxCollider : Behaviour { }

	public class TextMesh : Component
	{
		public string text;
	}

	public class WaitForSeconds
	{
		internal float m_seconds;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
}
