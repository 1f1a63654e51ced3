// Stand-in of the Unity engine's (UnityEngine) values and services that the scripts call: math,
// time, input, screen, camera, audio, physics, application, saved preferences and downloads.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public enum KeyCode { Escape, Menu }
	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }
	public enum SystemLanguage { English, Unknown }
	public enum TextureFormat { RGB24 }

	public struct Vector2 { public float x, y; }

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion Euler(Vector3 euler) { return new Quaternion { eulerAngles = euler }; }
	}

	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }
	}

	public static class Time
	{
		public static int frameCount;
		public static float deltaTime = 0.02f, fixedDeltaTime = 0.02f;
		/// <summary>
		/// Time is frameCount times a fixed 0.02 s, unlike Unity, where deltaTime is measured each
		/// frame.
		/// </summary>
		public static float time { get { return frameCount * deltaTime; } }
	}

	// The host sets the keys and buttons for one frame; the mouse stays where it was put.
	public static class Input
	{
		/// <summary>
		/// Only one key can be released per frame, because keyUp holds a single value.
		/// </summary>
		public static KeyCode? keyUp;
		public static bool mouseDown, mouseUp;
		public static Vector3 mousePosition;
		public static int touchCount;
		public static bool GetKeyUp(KeyCode key) { return keyUp == key; }
		/// <summary>
		/// Only button 0 is simulated, while Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size is fixed at 800 by 480.
		/// </summary>
		public static int width = 800, height = 480;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string loadedLevelName;
		public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "car-parking");
		public static bool quit;
		public static SystemLanguage systemLanguage { get { return CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "en" ? SystemLanguage.English : SystemLanguage.Unknown; } }

		// The scene changes at the end of the frame.
		public static void LoadLevel(string name) { Engine.pending = name; }
		public static void Quit() { quit = true; Debug.Log("quit"); }
		/// <summary>
		/// OpenURL only logs the url here, while Unity opens it in a browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("open url " + url); }
	}

	// Kept as lines of key=value in a file under persistentDataPath.
	public static class PlayerPrefs
	{
		static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		public static Dictionary<string, string> Saved()
		{
			return System.IO.File.Exists(File) ? System.IO.File.ReadAllLines(File).Select(l => l.Split('=')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
		}

		public static void SetFloat(string key, float value)
		{
			var saved = Saved();
			saved[key] = value.ToString(CultureInfo.InvariantCulture);
			Directory.CreateDirectory(Application.persistentDataPath);
			// The file is rewritten on every Set, while Unity writes its preferences on Save or
			// quit.
			System.IO.File.WriteAllLines(File, saved.Select(p => p.Key + "=" + p.Value));
		}

		public static float GetFloat(string key, float defaultValue = 0)
		{
			string value;
			return Saved().TryGetValue(key, out value) ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) { return (int)GetFloat(key, defaultValue); }
		public static void SetInt(string key, int value) { SetFloat(key, value); }
	}

	// An orthographic camera at the origin.
	public class Camera : Component
	{
		public float orthographicSize = 1;

		public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(); } }

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float unit = 2 * orthographicSize / Screen.height;
			return new Vector3((position.x - Screen.width / 2f) * unit, (position.y - Screen.height / 2f) * unit, position.z);
		}
	}

	public class AudioSource : Component
	{
		public bool mute, isPlaying;
		public float volume = 1;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Rigidbody : Component { }

	public class Collider : Component
	{
		public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	// No renderer here: a texture keeps the bytes of its image.
	public class Texture2D : Object
	{
		public int width, height;
		public byte[] data;
		/// <summary>
		/// The format and mipmap arguments are ignored.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; }
	}

	public class Shader : Object { }

	public class Material : Object
	{
		public string name;
		public Texture2D mainTexture;
	}

	// Fetches http(s) and file:// urls when made, so it is done by the coroutine's next frame.
	public class WWW : IDisposable
	{
		public byte[] bytes = new byte[0];
		public string error;

		/// <summary>
		/// The constructor blocks for up to 10 s, while Unity's WWW returns at once and downloads
		/// in the background.
		/// </summary>
		public WWW(string url)
		{
			try
			{
				var uri = new Uri(url);
				using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
					bytes = uri.IsFile ? System.IO.File.ReadAllBytes(uri.LocalPath) : client.GetByteArrayAsync(uri).GetAwaiter().GetResult();
			}
			catch (Exception e)
			{
				error = e.Message;
				Debug.Log("WWW " + url + " failed: " + error);
			}
		}

		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		/// <summary>
		/// The bytes are kept undecoded and width and height stay unchanged, whereas Unity decodes
		/// PNG or JPG and resizes the texture.
		/// </summary>
		public void LoadImageIntoTexture(Texture2D tex) { tex.data = bytes; }
		public void Dispose() { bytes = new byte[0]; }
	}
}
