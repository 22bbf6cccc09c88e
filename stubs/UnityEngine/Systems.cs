// Stand-in for the Unity engine's services: time, input, screen, PlayerPrefs, Application, Debug,
// Resources, the immediate-mode GUI, WWW and the Android bridge (AndroidJavaClass/AndroidJavaObject,
// whose activity prints and records each call).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	/// <summary>
	/// Only None and Escape exist here, unlike Unity's KeyCode, which names every key.
	/// </summary>
	public enum KeyCode { None, Escape }

	public static class Input
	{
		internal static bool down, up;
		internal static KeyCode key;
		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Only button 0 can ever report a press or release here; Unity also reports the right and
		/// middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static bool GetMouseButtonUp(int button) => button == 0 && up;
		public static bool GetKeyDown(KeyCode k) => k != KeyCode.None && key == k;
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1920;
		public static int height { get; internal set; } = 1080;
	}

	/// <summary>Kept in memory and written to PlayerPrefs.json in persistentDataPath on Save.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (System.IO.File.Exists(File))
					foreach (var p in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(System.IO.File.ReadAllText(File)))
						values[p.Key] = p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetInt32() : p.Value.GetString();
				return values;
			}
		}
		internal static void Forget() => values = null;

		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static int GetInt(string key) => Values.TryGetValue(key, out object v) && v is int i ? i : 0;
		public static string GetString(string key) => Values.TryGetValue(key, out object v) && v is string s ? s : "";
		public static void SetInt(string key, int value) => Values[key] = value;
		public static void SetString(string key, string value) => Values[key] = value;
		public static void DeleteKey(string key) => Values.Remove(key);
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Values));
		}
	}

	public static class Application
	{
		/// <summary>False, as on the phone, so the game's Android calls reach the activity stand-in.</summary>
		public static bool isEditor => false;
		public static string persistentDataPath { get; internal set; }
		public static void Quit() { PlayerPrefs.Save(); Host.quit = true; Host.Print("quit"); }
		public static void OpenURL(string url) => Host.Print("url " + url);
	}

	public static class Debug
	{
		public static void Log(object message) => Host.Print("log " + message);
		public static void LogWarning(object message) => Host.Print("warning " + message);
		public static void LogError(object message) => Host.Print("error " + message);
	}

	public static class Resources
	{
		/// <summary>The asset that the host registered under this path, or null.</summary>
		public static Object Load(string path) => Host.assets.TryGetValue(path, out Object o) ? o : null;
	}

	public enum TextAnchor { UpperLeft }

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI
	{
		/// <summary>
		/// Both overloads only record the text for Host.Texts; position and style are ignored and
		/// nothing is drawn, unlike Unity, which draws the label.
		/// </summary>
		public static void Label(Rect position, string text) => Host.labels.Add(text);
		public static void Label(Rect position, string text, GUIStyle style) => Host.labels.Add(text);
	}

	/// <summary>Reads file: URLs from disk at once and http(s) URLs through HttpClient in the
	/// background; a coroutine that yields it waits until it is done.</summary>
	public class WWW
	{
		static readonly HttpClient http = new HttpClient();
		readonly Task task;
		byte[] data = new byte[0];
		string err;

		public WWW(string url) { task = Load(url); }

		async Task Load(string url)
		{
			try
			{
				if (url.StartsWith("file:"))
				{
					string path = url.Substring(5);
					if (path.StartsWith("///")) path = path.Substring(2);
					data = File.ReadAllBytes(path);
				}
				else if (url.StartsWith("http://") || url.StartsWith("https://"))
				{
					HttpResponseMessage r = await http.GetAsync(url);
					if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
					else data = await r.Content.ReadAsByteArrayAsync();
				}
				else err = "<url> malformed";
			}
			catch (Exception e) { err = e.Message; }
		}

		internal bool isDone => task.IsCompleted;
		public string error { get { task.Wait(); return err; } }
		public byte[] bytes { get { task.Wait(); return data; } }
		public string text => Encoding.UTF8.GetString(bytes);
		public Texture2D texture { get { Texture2D t = new Texture2D(1, 1); LoadImageIntoTexture(t); return t; } }
		public void LoadImageIntoTexture(Texture2D tex) => tex.Load(bytes);
	}

	/// <summary>The Android bridge: the one object it hands out is the activity, which prints and
	/// records each call.</summary>
	public class AndroidJavaObject : IDisposable
	{
		internal AndroidJavaObject() { }
		/// <summary>
		/// Any field name gives a new activity object here, unlike Unity, which reads that static
		/// field of the Java class.
		/// </summary>
		public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject();
		public void Call(string methodName, params object[] args)
		{
			string a = string.Join(", ", args.Where(x => !"".Equals(x)));
			Host.Print("activity " + methodName + (a == "" ? "" : ": " + a));
		}
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }
	}
}
