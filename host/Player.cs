// The host's part of the Unity player: the scene list, building a scene from its description (Scenes/),
// and the typed commands that stand for a player's taps, drags and keys.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Host
{
	public static class Player
	{
		/// <summary>The scenes in build order. FloorChoose and Cinema reload index 7, the elevator.</summary>
		public static readonly string[] SceneNames = { "main", "loading", "game1", "game2", "game3", "game4", "game5", "floorChoose", "game6", "game7" };

		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>
		{
			{ "main", Scenes.Main }, { "loading", Scenes.Loading }, { "floorChoose", Scenes.FloorChoose },
			{ "game1", Scenes.Game1 }, { "game2", Scenes.Game2 }, { "game3", Scenes.Game3 }, { "game4", Scenes.Game4 },
			{ "game5", Scenes.Game5 }, { "game6", Scenes.Game6 }, { "game7", Scenes.Game7 },
		};

		public static bool Quit { get { return Engine.QuitRequested; } }

		/// <summary>Starts the game at a scene: it is built, woken, and its first frame runs.</summary>
		public static void Start(string scene)
		{
			// Engine gets the scene list and the loader before LoadLevel, so this first load
			// already goes through Build; the single Step then runs the scene's first frame.
			Engine.SceneNames = SceneNames;
			Engine.SceneLoader = Build;
			Engine.LoadLevel(scene);
			Engine.Step();
		}

		static void Build(string scene)
		{
			Action build;
			// A name with no entry in builders only logs one line, and BeginDefer is never called,
			// so there is no EndDefer to pair.
			if (!builders.TryGetValue(scene, out build)) { Engine.Log("no scene " + scene); return; }
			Engine.BeginDefer();
			// The finally keeps BeginDefer and EndDefer paired even when a scene builder throws.
			try { build(); }
			finally { Engine.EndDefer(); }
		}

		/// <summary>Runs one typed command; a wrong one prints one line saying so.</summary>
		public static void Command(string line)
		{
			// Null separators with RemoveEmptyEntries split on any run of whitespace, so "  click
			// a/b " gives the two words "click" and "a/b".
			string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines whose first word starts with "#" return before the echo, so
			// they leave nothing in the log.
			if (w.Length == 0 || w[0].StartsWith("#")) return;
			Engine.Log("> " + line.Trim());
			try
			{
				// Run returns false only for an unknown first word; argument errors come back as
				// CommandError and print just their message.
				if (!Run(w)) Engine.Log("unknown command: " + line.Trim());
			}
			catch (CommandError e) { Engine.Log(e.Message); }
		}

		class CommandError : Exception { public CommandError(string m) : base(m) { } }

		static bool Run(string[] w)
		{
			switch (w[0])
			{
				case "click":
					// Press and release each get their own stepped frame, so the game sees the
					// button down for one frame before it comes up.
					UICamera.Press(Hit(Arg(w, 1)));
					Engine.Step();
					UICamera.Release();
					Engine.Step();
					return true;
				case "press":
					UICamera.Press(Hit(Arg(w, 1)));
					Engine.Step();
					return true;
				case "release":
					UICamera.Release();
					Engine.Step();
					return true;
				case "drag":
				{
					GameObject go = Hit(Arg(w, 1));
					// The object is pressed only if it is neither pressed nor being dragged, so
					// several drag commands in a row extend one drag.
					if (UICamera.Pressed != go && UICamera.Dragged != go) { UICamera.Press(go); Engine.Step(); }
					// With at least four words the target is the screen point given by the third
					// and fourth words; otherwise it is the named object's screen point, found
					// with Find, so that object may be inactive.
					Vector3 to = w.Length > 3 ? new Vector3(Number(w[2]), Number(w[3]), 0) : UICamera.ScreenPoint(Find(Arg(w, 2)));
					Vector3 from = Input.mousePosition;
					// Ten even steps from the current pointer, one frame each: from (0,0) to
					// (100,50) the first step lands on (10,5) and the tenth on (100,50).
					for (int i = 1; i <= 10; i++)
					{
						UICamera.DragTo(Vector3.Lerp(from, to, i / 10f));
						Engine.Step();
					}
					return true;
				}
				case "drop":
					UICamera.Drop(w.Length > 1 ? Hit(w[1]) : null);
					Engine.Step();
					return true;
				case "touch":
				case "part":
					Touch(Hit(Arg(w, 1)), Hit(Arg(w, 2)), w[0] == "touch" ? "Enter" : "Exit");
					Engine.Step();
					return true;
				case "pointer":
					Input.mousePosition = new Vector3(Number(Arg(w, 1)), Number(Arg(w, 2)), 0);
					Engine.Step();
					return true;
				case "mouse":
					return Mouse(Arg(w, 1), w);
				case "tilt":
					// When no third value is given, z is -1.
					Input.acceleration = new Vector3(Number(Arg(w, 1)), Number(Arg(w, 2)), w.Length > 3 ? Number(w[3]) : -1);
					Engine.Step();
					return true;
				case "key":
				{
					KeyCode k;
					// The key name is parsed case-insensitively, so "key space" and "key Space"
					// both give KeyCode.Space.
					if (!Enum.TryParse(Arg(w, 1), true, out k)) throw new CommandError("no key " + w[1]);
					Input.SetKey(k, true);
					Engine.Step();
					Input.SetKey(k, false);
					Engine.Step();
					return true;
				}
				case "type":
				{
					UIInput input = Find(Arg(w, 1)).GetComponent<UIInput>();
					if (input == null) throw new CommandError(w[1] + " is not a text field");
					// Every word after the field name is joined with single spaces, so runs of
					// spaces in the typed text collapse; no frame is stepped.
					input.value = string.Join(" ", w.Skip(2));
					return true;
				}
				case "wait":
					Engine.Run(Number(Arg(w, 1)));
					return true;
				case "show":
					foreach (GameObject go in Engine.Objects)
						if (go.transform.parent == null && go.activeInHierarchy) Show(go, "");
					return true;
				case "quit":
					Engine.QuitRequested = true;
					return true;
			}
			return false;
		}

		static bool Mouse(string what, string[] w)
		{
			if (what == "up")
			{
				Input.SetMouseButton(0, false);
				// OnMouseUp goes only to the object that got the last OnMouseDown, and only while
				// it is still active.
				if (mouseDown != null && mouseDown.activeInHierarchy) mouseDown.SendMessage("OnMouseUp");
				mouseDown = null;
				Engine.Step();
				return true;
			}
			// For any word other than "up", the object is looked up before the word is checked, so
			// a missing or unhittable name reports that error instead of "unknown command".
			GameObject go = Hit(Arg(w, 2));
			if (what == "down")
			{
				Input.mousePosition = UICamera.ScreenPoint(go);
				Input.SetMouseButton(0, true);
				mouseDown = go;
				go.SendMessage("OnMouseDown");
			}
			else if (what == "enter") go.SendMessage("OnMouseEnter");
			else return false;
			Engine.Step();
			return true;
		}
		/// <summary>
		/// Holds the object of the last "mouse down" until the next "mouse up" clears it.
		/// </summary>
		static GameObject mouseDown;

		/// <summary>Two objects meet ("Enter") or part ("Exit"): each one's scripts get the contact with the other's collider.</summary>
		static void Touch(GameObject a, GameObject b, string phase)
		{
			Contact(a, b, phase);
			Contact(b, a, phase);
		}
		static void Contact(GameObject self, GameObject other, string phase)
		{
			// An inactive receiver gets nothing, but Touch still calls Contact the other way
			// round, so the other side gets its message.
			if (!self.activeInHierarchy) return;
			// The other's own colliders: one of each kind meets, and none is made here.
			Collider c3 = other.GetComponents<Collider>().FirstOrDefault();
			Collider2D c2 = other.GetComponents<Collider2D>().FirstOrDefault();
			if (c3 != null)
			{
				self.SendMessage("OnTrigger" + phase, c3);
				self.SendMessage("OnCollision" + phase, new Collision { collider = c3 });
			}
			if (c2 != null)
			{
				self.SendMessage("OnTrigger" + phase + "2D", c2);
				self.SendMessage("OnCollision" + phase + "2D", new Collision2D { collider = c2 });
			}
		}

		static void Show(GameObject go, string indent)
		{
			List<string> parts = new List<string>();
			foreach (UISprite s in go.GetComponents<UISprite>())
				if (s.spriteName.Length > 0) parts.Add("sprite " + s.spriteName + (s.enabled ? "" : " (hidden)"));
			foreach (UIInput i in go.GetComponents<UIInput>()) parts.Add("text \"" + i.value + "\"");
			if (!UICamera.IsHit(go)) parts.Add("collider off");
			Engine.Log(indent + go.name + (parts.Count > 0 ? " [" + string.Join(", ", parts) + "]" : ""));
			foreach (Transform child in go.transform)
				if (child.gameObject.activeSelf) Show(child.gameObject, indent + "  ");
		}

		static string Arg(string[] w, int i)
		{
			if (i >= w.Length) throw new CommandError("missing argument: " + string.Join(" ", w));
			return w[i];
		}

		static float Number(string s)
		{
			float f;
			// The invariant culture reads "0.5" as one half on any machine, while "0,5" fails.
			if (!float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) throw new CommandError("not a number: " + s);
			return f;
		}

		/// <summary>The object of that name or path ("a/b"), an active one first.</summary>
		public static GameObject Find(string name)
		{
			GameObject found = null;
			foreach (GameObject go in Engine.Objects)
			{
				// The path is matched from the object upward: "a/b" matches any b whose parent is
				// a, whatever lies above a.
				if (!Matches(go.transform, name.Split('/'))) continue;
				if (go.activeInHierarchy) return go;
				// The first active match is returned at once; otherwise the first inactive match
				// is kept as the answer.
				found = found ?? go;
			}
			if (found == null) throw new CommandError("no object " + name);
			return found;
		}
		static bool Matches(Transform t, string[] path)
		{
			// With the path a/b, the first pass compares t with "b", and the second compares t's
			// parent with "a".
			for (int i = path.Length - 1; i >= 0; i--, t = t.parent)
				if (t == null || t.name != path[i]) return false;
			return true;
		}

		/// <summary>An object the pointer can hit: active, and its collider on where it has one.</summary>
		static GameObject Hit(string name)
		{
			GameObject go = Find(name);
			if (!go.activeInHierarchy) throw new CommandError(name + " is not active");
			if (!UICamera.IsHit(go)) throw new CommandError(name + " does not take the tap (its collider is off)");
			return go;
		}
	}
}
