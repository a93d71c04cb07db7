// Test helper: starts the game through the host as a player would, on a fresh PlayerPrefs file and a
// fresh session, and reads the log.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public static class Play
	{
		/// <summary>A new session at the scene: the game's singletons forgotten, PlayerPrefs empty unless kept.</summary>
		public static void Start(string scene, bool keepPrefs = false, int seed = 1, Action setup = null)
		{
			Engine.Echo = false;
			Engine.Reset();
			foreach (Type t in typeof(MainGame).Assembly.GetTypes())
			{
				FieldInfo f = t.GetField("m_Instance", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
				if (f != null) f.SetValue(null, null);
			}
			if (!keepPrefs) PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "shoppingmall-test-" + Guid.NewGuid() + ".txt");
			UnityEngine.Random.InitState(seed);
			if (setup != null) setup();
			Host.Player.Start(scene);
		}

		/// <summary>Runs host commands, one a line.</summary>
		public static void Do(params string[] commands)
		{
			foreach (string c in commands) Host.Player.Command(c);
		}

		public static GameObject Find(string name) { return Host.Player.Find(name); }

		public static bool Logged(string line) { return Engine.Lines.Contains(line); }
		public static int Count(string line) { return Engine.Lines.Count(l => l == line); }
		/// <summary>Forgets the log so far.</summary>
		public static void Clear() { Engine.Lines.Clear(); }

		public static void NoErrors() { Assert.Empty(Engine.Errors.Select(e => e.ToString())); }
	}
}
