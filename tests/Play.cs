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

		/// <summary>A session that has been through the title: its animal is chosen.</summary>
		public static void Session(string scene, bool keepPrefs = false, int seed = 1)
		{
			Start(scene, keepPrefs, seed, () => MainGameMgr.Instance().PlayOP());
		}

		/// <summary>In the elevator, rides the car up to the floor (0-based) and lets it settle there.</summary>
		public static void RideTo(int floor)
		{
			if (floor == 0) return;
			Do("press btnUp", "wait " + (floor * 1.2 + 0.1).ToString("0.##", System.Globalization.CultureInfo.InvariantCulture), "release", "wait 1");
		}

		/// <summary>The 360 store's paid answer for a floor ("2", "3", "4", "6" or "7"): only a test acts as a store that says paid.</summary>
		public static void StorePays(string floor)
		{
			Find("FloorChoose").SendMessage("DoFloorLockOpen", floor);
			Engine.Step();
		}

		/// <summary>From the elevator, rides to the floor, taps it and waits for its game to load.</summary>
		public static void EnterFloor(int floor)
		{
			Do("wait 0.1");
			RideTo(floor);
			Do("click floorS" + floor, "wait 7");
		}

		/// <summary>A game on a bought floor: the store's paid answer for it, then the ride there and the tap.</summary>
		public static void EnterBought(int floor, int seed = 1)
		{
			Session("floorChoose", seed: seed);
			StorePays(floor.ToString());
			EnterFloor(floor);
		}

		/// <summary>Answers the parent gate as a parent would: the product of its two factors, digit by digit.</summary>
		public static void SolveGate(string gate)
		{
			int product = 1;
			for (int i = 0; i < 2; i++)
				product *= int.Parse(Find(gate + "/numberS" + i).GetComponent<UISprite>().spriteName.Substring("h54_num_000".Length));
			if (product >= 10) Do("click " + gate + "/trans_Btns/" + product / 10);
			Do("click " + gate + "/trans_Btns/" + product % 10);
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
