// Stand-in for the Unity engine's player services: Time, Debug, PlayerPrefs (kept in a file under
// Application.persistentDataPath), Input, Application, SystemInfo, Handheld, iPhoneSettings, WWW
// (a real HTTP POST), WaitForSeconds and Social.localUser. The start program sets the input,
// reachability, platform and device generation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer, Android }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public enum iPhoneNetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaWiFiNetwork }

	public enum iPhoneGeneration { Unknown, iPhone4, iPhone4S, iPhone5, iPad1Gen, iPad2Gen, iPad3Gen, iPad4Gen, iPadMini1Gen, iPadUnknown }

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Debug
	{
		// Where log lines go; the start program prints them.
		public static Action<string> sink = Console.WriteLine;

		public static void Log(object message)
		{
			sink(message == null ? "Null" : message.ToString());
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values = new Dictionary<string, JsonElement>();

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
		}

		/// <summary>
		/// Reads the file only when Engine.Reset calls this; until then every key reads as missing,
		/// where Unity has the stored values from the start.
		/// </summary>
		internal static void Load()
		{
			values = File.Exists(FilePath)
				? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
				: new Dictionary<string, JsonElement>();
		}

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
		}

		public static bool HasKey(string key)
		{
			return values.ContainsKey(key);
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = JsonSerializer.SerializeToElement(value);
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return values.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			values[key] = JsonSerializer.SerializeToElement(value);
		}
	}

	public static class Input
	{
		static readonly HashSet<string> down = new HashSet<string>();
		static readonly HashSet<string> pressed = new HashSet<string>();

		public static Vector3 mousePosition { get; set; }
		public static Vector3 acceleration { get; set; }

		// The button reads as down for the next frame.
		public static void PressButton(string buttonName)
		{
			pressed.Add(buttonName);
		}

		public static bool GetButtonDown(string buttonName)
		{
			// Any name not pressed reads false; Unity throws for a button name not set up in its
			// input settings.
			return down.Contains(buttonName);
		}

		internal static void BeginFrame()
		{
			down.Clear();
			down.UnionWith(pressed);
			pressed.Clear();
		}

		internal static void EndFrame()
		{
			down.Clear();
		}

		internal static void Reset()
		{
			down.Clear();
			pressed.Clear();
			mousePosition = Vector3.zero;
			acceleration = new Vector3(0, 0, -1);
		}
	}

	public static class Application
	{
		public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "persistent");
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.IPhonePlayer;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static bool isQuitting { get; private set; }
		public static string loadedLevelName { get { return Engine.loadedLevel; } }

		public static void OpenURL(string url)
		{
			// Only logs the link.
			Debug.Log("Application.OpenURL(" + url + ")");
		}

		public static void Quit()
		{
			Debug.Log("Application.Quit()");
			PlayerPrefs.Save();
			isQuitting = true;
		}

		public static void LoadLevel(string name)
		{
			Engine.LoadLevel(name);
		}

		internal static void Reset()
		{
			isQuitting = false;
		}
	}

	public static class SystemInfo
	{
		public static string deviceModel { get; set; } = "iPhone4,1";
		public static string deviceUniqueIdentifier { get; set; } = Environment.MachineName;
	}

	public static class Handheld
	{
		public static void Vibrate()
		{
			Debug.Log("Handheld.Vibrate()");
		}
	}

	public static class iPhoneSettings
	{
		public static iPhoneGeneration generation { get; set; } = iPhoneGeneration.iPhone4S;
		public static string systemVersion { get; set; } = "6.1";

		public static iPhoneNetworkReachability internetReachability
		{
			get
			{
				// Any reachable network reads as Wi-Fi, carrier data included.
				return Application.internetReachability == NetworkReachability.NotReachable
					? iPhoneNetworkReachability.NotReachable : iPhoneNetworkReachability.ReachableViaWiFiNetwork;
			}
		}
	}

	// Sends the POST at once and waits for the answer; a coroutine yielding it resumes next frame.
	public sealed class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		public string text { get; }
		public string error { get; }

		public WWW(string url, byte[] postData, Hashtable headers)
		{
			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				error = "The network is not reachable";
				return;
			}
			try
			{
				HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url) { Content = new ByteArrayContent(postData) };
				// Headers go on the body's content headers, which refuse request headers such as
				// Authorization without an error, so those are not sent; Unity's WWW sends each
				// header it is given.
				foreach (DictionaryEntry header in headers)
					request.Content.Headers.TryAddWithoutValidation((string)header.Key, (string)header.Value);
				using HttpResponseMessage response = client.Send(request);
				using StreamReader reader = new StreamReader(response.Content.ReadAsStream());
				text = reader.ReadToEnd();
				if (!response.IsSuccessStatusCode)
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}
	}

	public static class Social
	{
		public static ILocalUser localUser { get; } = new LocalUser();

		sealed class LocalUser : ILocalUser
		{
			// No sign-in service here: the player stays signed out.
			public void Authenticate(Action<bool> callback)
			{
				Debug.Log("Social.localUser.Authenticate()");
				callback(false);
			}
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}
}
