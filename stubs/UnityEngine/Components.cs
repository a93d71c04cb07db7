// Stand-in for the Unity engine (UnityEngine): the built-in components that the game's scripts use.
// Audio plays for its clip's length unless it loops; Animator and Animation keep their parameters and
// state, play their clips and send the clips' events (an Animator also OnAnimatorMove each update);
// rigidbodies fall; the camera is orthographic.
// Sounds started and stopped and animator changes are printed, one line each.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Imitates the built-in Unity components that the game's scripts use, with much less behaviour
	/// than Unity. Sounds and animations only keep time and state, bodies move by their own
	/// velocity, and the camera maps points orthographically. Nothing is drawn or heard, and no
	/// collision is computed.
	/// </summary>
	public enum AudioRolloffMode { Logarithmic, Linear, Custom }
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum ForceMode2D { Force, Impulse }

	/// <summary>
	/// The type argument is dropped, so adding a component never adds the component it requires, as
	/// Unity does.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	/// <summary>A sound asset. The game's placeholder clips are blank and last one second.</summary>
	public sealed class AudioClip : Object
	{
		public float length = 1f;
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public AudioRolloffMode rolloffMode;
		[NonSerialized] bool playing;
		[NonSerialized] double end;

		public bool isPlaying { get { return playing; } }
		public void Play()
		{
			if (clip == null) return;
			playing = true;
			end = Engine.time + clip.length;
			Engine.Log("sound play " + clip.name + (loop ? " (loop)" : ""));
		}
		public void Stop()
		{
			if (!playing) return;
			playing = false;
			Engine.Log("sound stop " + clip.name);
		}
		internal override void Tick()
		{
			if (playing && !loop && Engine.time >= end - 1e-6) playing = false;
		}
	}

	public class AnimationEvent
	{
		public float time;
		public string functionName;
		public string stringParameter;
	}

	public sealed class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode;
		readonly List<AnimationEvent> m_events = new List<AnimationEvent>();
		public AnimationEvent[] events { get { return m_events.ToArray(); } }
		public void AddEvent(AnimationEvent e) { m_events.Add(e); }

		/// <summary>Sends to the object the events whose time lies in (from, to], either way round.</summary>
		internal void Fire(GameObject target, float from, float to)
		{
			foreach (AnimationEvent e in events)
			{
				bool hit = to >= from ? e.time > from && e.time <= to : e.time < from && e.time >= to;
				if (!hit) continue;
				if (e.stringParameter != null) target.SendMessage(e.functionName, e.stringParameter);
				else target.SendMessage(e.functionName);
			}
		}
	}

	public struct AnimatorStateInfo
	{
		readonly string state;
		public readonly float normalizedTime;
		public readonly float length;
		internal AnimatorStateInfo(string state, float normalizedTime, float length)
		{
			this.state = state; this.normalizedTime = normalizedTime; this.length = length;
		}
		public bool IsName(string name) { return state != null && (name == state || name.EndsWith("." + state)); }
	}

	/// <summary>
	/// Keeps its parameters and its current state. The scene's states and their clips are not here; the
	/// host adds the ones whose events the game needs (AddState), and a trigger of a state's name enters it.
	/// </summary>
	public sealed class Animator : Behaviour
	{
		class State { public AnimationClip clip; public string next; }
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		readonly Dictionary<string, State> states = new Dictionary<string, State>();
		string defaultState;
		[NonSerialized] string current;
		[NonSerialized] float stateTime;
		public float speed = 1;

		/// <summary>Not Unity's API: a state of the missing controller, entered by Play or a trigger of its name.</summary>
		public void AddState(string name, AnimationClip clip, string next)
		{
			states[name] = new State { clip = clip, next = next };
			if (defaultState == null) defaultState = name;
		}

		public void Play(string stateName)
		{
			Engine.Log("anim " + name + " play " + stateName);
			Enter(stateName);
		}
		void Enter(string stateName)
		{
			current = stateName;
			stateTime = 0;
		}
		public void SetTrigger(string n)
		{
			parameters[n] = true;
			Engine.Log("anim " + name + " trigger " + n);
			if (states.ContainsKey(n)) Enter(n);
		}
		public void ResetTrigger(string n) { parameters.Remove(n); }
		public void SetBool(string n, bool v) { Set(n, v); }
		public bool GetBool(string n) { object v; return parameters.TryGetValue(n, out v) && (bool)v; }
		public void SetFloat(string n, float v) { Set(n, v); }
		public float GetFloat(string n) { object v; return parameters.TryGetValue(n, out v) ? (float)v : 0f; }
		public void SetInteger(string n, int v) { Set(n, v); }
		public int GetInteger(string n) { object v; return parameters.TryGetValue(n, out v) ? (int)v : 0; }
		void Set(string n, object v)
		{
			object old;
			if (parameters.TryGetValue(n, out old) && old.Equals(v)) return;
			parameters[n] = v;
			Engine.Log("anim " + name + " " + n + "=" + v);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
		{
			State s;
			float len = current != null && states.TryGetValue(current, out s) ? s.clip.length : 1f;
			return new AnimatorStateInfo(current ?? defaultState, stateTime / len, len);
		}

		internal override void Tick()
		{
			if (current == null && defaultState != null) Enter(defaultState);
			Engine.Send(gameObject, "OnAnimatorMove", null, false);
			State s;
			if (current == null || !states.TryGetValue(current, out s)) { stateTime += Time.deltaTime * speed; return; }
			float from = stateTime;
			stateTime += Time.deltaTime * speed;
			string at = current;
			s.clip.Fire(gameObject, Math.Min(from, s.clip.length), Math.Min(stateTime, s.clip.length));
			if (current != at || stateTime < s.clip.length) return;
			if (s.clip.wrapMode == WrapMode.Loop) { stateTime -= s.clip.length; s.clip.Fire(gameObject, -0.0001f, stateTime); }
			else if (s.next != null) Enter(s.next);
		}
	}

	public sealed class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1;
		public float time;
		public WrapMode wrapMode;
		internal bool playing;
		public float length { get { return clip.length; } }
		public float normalizedTime { get { return time / clip.length; } set { time = value * clip.length; } }
	}

	/// <summary>Unity's legacy animation: named clips that play forward or backward and send their events.</summary>
	public sealed class Animation : Behaviour
	{
		public AnimationClip clip;
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public void AddClip(AnimationClip c, string newName)
		{
			c.name = newName;
			states[newName] = new AnimationState { name = newName, clip = c, wrapMode = c.wrapMode };
			if (clip == null) clip = c;
		}
		public AnimationState this[string n] { get { AnimationState s; return states.TryGetValue(n, out s) ? s : null; } }
		public bool isPlaying { get { foreach (AnimationState s in states.Values) if (s.playing) return true; return false; } }
		public bool IsPlaying(string n) { AnimationState s = this[n]; return s != null && s.playing; }
		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string n)
		{
			AnimationState s = this[n];
			Engine.Log("anim " + name + " play " + n);
			if (s == null) return false;
			foreach (AnimationState o in states.Values) o.playing = false;
			if (s.speed >= 0 && s.time >= s.length) s.time = 0;
			if (s.speed < 0 && s.time <= 0) s.time = s.length;
			s.playing = true;
			return true;
		}
		public void Stop() { foreach (AnimationState s in states.Values) { s.playing = false; s.time = 0; } }

		internal override void Tick()
		{
			foreach (AnimationState s in new List<AnimationState>(states.Values))
			{
				if (!s.playing) continue;
				float from = s.time;
				s.time += Time.deltaTime * s.speed;
				bool end = s.speed >= 0 ? s.time >= s.length : s.time <= 0;
				float to = Mathf.Clamp(s.time, 0, s.length);
				s.clip.Fire(gameObject, from, to);
				if (!end) continue;
				if (s.wrapMode == WrapMode.Loop) s.time = s.speed >= 0 ? s.time - s.length : s.time + s.length;
				else { s.time = to; s.playing = false; }
			}
		}
	}

	public class Collider : Behaviour { public bool isTrigger; }
	public sealed class BoxCollider : Collider { public Vector3 center; public Vector3 size = Vector3.one; }
	public class Collider2D : Behaviour { public bool isTrigger; }
	public sealed class BoxCollider2D : Collider2D { public Vector2 size = Vector2.one; public Vector2 offset; }
	public class Collision { public Collider collider; public GameObject gameObject { get { return collider.gameObject; } } }
	public class Collision2D { public Collider2D collider; public GameObject gameObject { get { return collider.gameObject; } } }

	/// <summary>Falls under gravity unless kinematic; the host reports contacts (SceneData has no shapes).</summary>
	public sealed class Rigidbody : Component
	{
		public float drag;
		public float mass = 1;
		public bool useGravity = true;
		public bool isKinematic;
		public Vector3 velocity;
		internal override void Tick()
		{
			if (isKinematic) return;
			if (useGravity) velocity.y -= 9.81f * Time.deltaTime;
			velocity = velocity * Math.Max(0, 1 - drag * Time.deltaTime);
			transform.position += velocity * Time.deltaTime;
		}
	}

	public sealed class Rigidbody2D : Component
	{
		public float gravityScale = 1;
		public float drag;
		public float mass = 1;
		public bool isKinematic;
		public Vector2 velocity;
		public void AddForce(Vector2 force) { velocity += force / mass * Time.deltaTime; }
		public void AddForce(Vector2 force, ForceMode2D mode) { velocity += force / mass * (mode == ForceMode2D.Impulse ? 1 : Time.deltaTime); }
		internal override void Tick()
		{
			if (isKinematic) return;
			velocity.y -= 9.81f * gravityScale * Time.deltaTime;
			velocity = velocity * Math.Max(0, 1 - drag * Time.deltaTime);
			transform.position += (Vector3)(velocity * Time.deltaTime);
		}
	}

	/// <summary>
	/// Holds its settings only: unlike Unity's joint, it never pulls the two bodies toward
	/// distance, so they move independently.
	/// </summary>
	public sealed class SpringJoint2D : Behaviour
	{
		public float frequency;
		public float distance;
		public Rigidbody2D connectedBody;
	}

	public sealed class Material : Object
	{
		public int renderQueue = 2000;
		public Color color = Color.white;
	}

	public class Renderer : Behaviour
	{
		public int sortingOrder;
		Material m_material;
		public Material sharedMaterial { get { return m_material ?? (m_material = new Material()); } set { m_material = value; } }
		/// <summary>
		/// Unity's material getter gives this renderer its own copy of the shared material. Here
		/// both properties return the same object, so a colour set through one renderer shows on
		/// every renderer that shares it.
		/// </summary>
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
	}

	public sealed class Sprite : Object { }

	public sealed class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
		public Sprite sprite;
	}

	/// <summary>
	/// Only a flag: no particles are emitted, and Play and Stop do not reach child systems as
	/// Unity's do by default.
	/// </summary>
	public sealed class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		[NonSerialized] bool playing;
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
	}

	/// <summary>An orthographic camera: world units map to screen pixels by orthographicSize.</summary>
	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public bool orthographic = true;
		public Rect rect = new Rect(0, 0, 1, 1);
		public float depth;

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType<Camera>()) if (c.enabled && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}

		float Scale { get { return Screen.height / (2f * orthographicSize); } }
		/// <summary>
		/// Unlike Unity, the camera's rotation, rect and depth are ignored. x and y are scaled by
		/// Scale about the screen centre, and z stays the world offset from the camera. For
		/// example, with a 640-pixel-high screen and orthographicSize 5, one world unit is 64
		/// pixels.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 d = p - transform.position;
			return new Vector3(d.x * Scale + Screen.width / 2f, d.y * Scale + Screen.height / 2f, d.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			Vector3 c = transform.position;
			return new Vector3((s.x - Screen.width / 2f) / Scale + c.x, (s.y - Screen.height / 2f) / Scale + c.y, s.z + c.z);
		}
	}
}
