// Stand-in for Unity's assets and services: Resources (prefab files, blank art), the speaker (AudioSource),
// Texture2D with a real blank PNG, PlayerPrefs in a file, CanvasGroup, the UI's Text and Image, and the
// Android device (AndroidJavaObject), which only prints its calls: nothing on the Java side answers by itself.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.IO.Hashing;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public static class Resources
	{
		/// <summary>A prefab from Resources/&lt;path&gt;.json (null when there is none), else a blank asset.</summary>
		public static T Load<T> (string path) where T : Object
		{
			if (typeof (T) == typeof (GameObject)) {
				string file = Path.Combine (AppContext.BaseDirectory, "Resources", path + ".json");
				if (!File.Exists (file)) return null;
				JsonElement prefab = JsonDocument.Parse (File.ReadAllText (file)).RootElement;
				return (T)(Object)new GameObject (prefab.GetProperty ("name").GetString (), false) { prefab = prefab };
			}
			// Any other type never gives null here but a blank asset named after the last part of
			// the path, where Unity gives null for a path with no asset.
			var asset = (T)Activator.CreateInstance (typeof (T), true);
			asset.name = path.Substring (path.LastIndexOf ('/') + 1);
			return asset;
		}
	}

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public void Play () { PlayOneShot (clip); }
		/// <summary>
		/// Only logs the clip's name and ignores volume, where Unity plays the sound.
		/// </summary>
		public void PlayOneShot (AudioClip sound) { Debug.Log ("Sound: " + sound.name); }
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1;
	}

	public class Texture2D : Object
	{
		readonly int width, height;

		Texture2D () : this (1, 1) { }

		public Texture2D (int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>The blank (transparent) texture as a PNG file's bytes.</summary>
		public byte[] EncodeToPNG ()
		{
			// Always encodes fully transparent pixels of the texture's size, where Unity encodes
			// the texture's contents.
			var png = new MemoryStream ();
			png.Write (new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			var header = new byte[13];
			BinaryPrimitives.WriteInt32BigEndian (header, width);
			BinaryPrimitives.WriteInt32BigEndian (header.AsSpan (4), height);
			header[8] = 8;
			header[9] = 6;
			Chunk (png, "IHDR", header);
			var pixels = new MemoryStream ();
			using (var z = new ZLibStream (pixels, CompressionLevel.Optimal))
				z.Write (new byte[height * (1 + 4 * width)]);
			Chunk (png, "IDAT", pixels.ToArray ());
			Chunk (png, "IEND", new byte[0]);
			return png.ToArray ();
		}

		static void Chunk (Stream s, string type, byte[] data)
		{
			var length = new byte[4];
			BinaryPrimitives.WriteInt32BigEndian (length, data.Length);
			byte[] body = Encoding.ASCII.GetBytes (type).Concat (data).ToArray ();
			s.Write (length);
			s.Write (body);
			var crc = new byte[4];
			BinaryPrimitives.WriteUInt32BigEndian (crc, Crc32.HashToUInt32 (body));
			s.Write (crc);
		}
	}

	/// <summary>Kept in PlayerPrefs.json under Application.persistentDataPath, written on every change.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> data;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine (Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, string> Data {
			get {
				if (loadedFrom != FilePath) {
					loadedFrom = FilePath;
					data = File.Exists (loadedFrom) ? JsonSerializer.Deserialize<Dictionary<string, string>> (File.ReadAllText (loadedFrom)) : new Dictionary<string, string> ();
				}
				return data;
			}
		}

		static string Get (string key) { string v; return Data.TryGetValue (key, out v) ? v : null; }

		static void Set (string key, string value)
		{
			Data[key] = value;
			// Every change is written to the file at once, where Unity keeps changes in memory
			// until Save or quit.
			Save ();
		}

		public static int GetInt (string key, int defaultValue = 0) { string v = Get (key); return v == null ? defaultValue : int.Parse (v); }
		public static void SetInt (string key, int value) { Set (key, value.ToString ()); }
		public static float GetFloat (string key, float defaultValue = 0) { string v = Get (key); return v == null ? defaultValue : float.Parse (v, CultureInfo.InvariantCulture); }
		public static void SetFloat (string key, float value) { Set (key, value.ToString (CultureInfo.InvariantCulture)); }
		public static string GetString (string key, string defaultValue = "") { return Get (key) ?? defaultValue; }
		public static void SetString (string key, string value) { Set (key, value); }
		public static bool HasKey (string key) { return Data.ContainsKey (key); }

		public static void DeleteKey (string key)
		{
			Data.Remove (key);
			Save ();
		}

		public static void DeleteAll ()
		{
			Data.Clear ();
			Save ();
		}

		public static void Save () { File.WriteAllText (FilePath, JsonSerializer.Serialize (Data)); }
	}

	public class AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaObject (string className) { this.className = className; }

		public void Call (string methodName, params object[] args)
		{
			Debug.Log (className + "." + methodName + "(" + string.Join (", ", args.Select (a => a ?? "null")) + ")");
		}

		public T Call<T> (string methodName, params object[] args)
		{
			// The Java side is never called: Call only logs, and Call<T> always returns
			// default(T).
			Call (methodName, args);
			return default (T);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
		public float fillAmount = 1;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager { }
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILeaderboard { }
}

namespace AOT
{
	[AttributeUsage (AttributeTargets.Method)]
	public class MonoPInvokeCallbackAttribute : Attribute
	{
		public MonoPInvokeCallbackAttribute (Type type) { }
	}
}
