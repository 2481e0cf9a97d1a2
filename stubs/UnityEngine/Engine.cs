// Stand-in for Unity's engine services (UnityEngine): time, input, preferences, levels, resources, Social and the small types the scripts use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;

		public static float deltaTime;

		internal static int frameCount;

		// Scaled seconds since the level was loaded, summed in a double.
		internal static double sinceLoad;

		public static float timeSinceLevelLoad
		{
			get { return (float)sinceLoad; }
		}
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public int fingerId;

		public Vector2 position;

		public Vector2 deltaPosition;

		public float deltaTime;

		public TouchPhase phase;
	}

	public static class Input
	{
		public static Touch[] touches = new Touch[0];

		internal static Dictionary<string, float> axes = new Dictionary<string, float>();

		internal static Dictionary<string, bool> buttons = new Dictionary<string, bool>();

		public static float GetAxis(string axisName)
		{
			return axes.GetValueOrDefault(axisName);
		}

		public static bool GetButton(string buttonName)
		{
			return buttons.GetValueOrDefault(buttonName);
		}
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			return values.GetValueOrDefault(key, defaultValue);
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}
	}

	// Build index 1 is the main menu, level N is index N + 1; the player loads the scene after the command that asked for it.
	public static class Application
	{
		public static string loadedLevelName;

		internal static string levelToLoad;

		public static int loadedLevel
		{
			get { return loadedLevelName == "menu" ? 1 : loadedLevelName.StartsWith("level") ? int.Parse(loadedLevelName.Substring(5)) + 1 : 0; }
		}

		public static void LoadLevel(string name)
		{
			levelToLoad = name;
		}

		public static void LoadLevel(int index)
		{
			LoadLevel(index == 1 ? "menu" : "level" + (index - 1));
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			string file = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*").FirstOrDefault();
			return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) };
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	// Stand-in for the sign-in service: prints what it is given and answers true.
	public static class Social
	{
		public static ILocalUser localUser = new LocalUser();

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Console.WriteLine("Social.ReportScore " + score + " " + board);
			callback(true);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Console.WriteLine("Social.ReportProgress " + achievementID + " " + progress);
			callback(true);
		}

		private class LocalUser : ILocalUser
		{
			public void Authenticate(Action<bool> callback)
			{
				Console.WriteLine("Social.localUser.Authenticate");
				callback(true);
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
