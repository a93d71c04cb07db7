// Stand-in for NGUI (global namespace): tweens and EventDelegate. A tween interpolates its value over
// its duration after its delay, once, looping or ping-ponging, and when a single run ends it turns
// itself off and calls its On Finished delegates once.
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;
	MonoBehaviour mTarget;
	string mMethodName;
	public bool oneShot;

	public EventDelegate(Callback call) { mCallback = call; }
	/// <summary>A delegate set in the inspector: a method of a script, called by name.</summary>
	public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

	public MonoBehaviour target { get { return mCallback != null ? mCallback.Target as MonoBehaviour : mTarget; } }
	public string methodName { get { return mCallback != null ? mCallback.Method.Name : mMethodName; } }
	public bool isValid
	{
		get
		{
			object t = mCallback != null ? mCallback.Target : mTarget;
			return (mCallback != null || mMethodName != null) && !(t is UnityEngine.Object && (UnityEngine.Object)t == null) && !(mCallback == null && t == null);
		}
	}

	public bool Execute()
	{
		if (!isValid) return false;
		if (mCallback != null) mCallback();
		else Engine.Call(mTarget, mMethodName, null, false, false);
		return true;
	}

	public override bool Equals(object obj)
	{
		if (obj is Callback) return mCallback != null && mCallback.Equals(obj);
		EventDelegate d = obj as EventDelegate;
		return d != null && (object)d.target == target && d.methodName == methodName;
	}
	public override int GetHashCode() { return methodName == null ? 0 : methodName.GetHashCode(); }

	/// <summary>The same call on the clone of its target (used when a prefab is instantiated).</summary>
	internal EventDelegate Retarget(Func<MonoBehaviour, MonoBehaviour> map)
	{
		MonoBehaviour t = target;
		if (t == null) return this;
		EventDelegate d = mCallback != null
			? new EventDelegate((Callback)Delegate.CreateDelegate(typeof(Callback), map(t), mCallback.Method))
			: new EventDelegate(map(t), mMethodName);
		d.oneShot = oneShot;
		return d;
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }
	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		foreach (EventDelegate d in list) if (d != null && d.Equals(callback)) return d;
		EventDelegate ed = new EventDelegate(callback) { oneShot = oneShot };
		list.Add(ed);
		return ed;
	}
	public static void Add(List<EventDelegate> list, EventDelegate ev)
	{
		foreach (EventDelegate d in list) if (d != null && d.Equals(ev)) return;
		list.Add(ev);
	}
	public static void Set(List<EventDelegate> list, Callback callback)
	{
		list.Clear();
		Add(list, callback);
	}
	public static bool Remove(List<EventDelegate> list, Callback callback)
	{
		return list.RemoveAll(d => d != null && d.Equals(callback)) > 0;
	}
	/// <summary>Runs each delegate; one-shot ones are removed after their call.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray())
		{
			if (d == null) continue;
			d.Execute();
			if (d.oneShot) list.Remove(d);
		}
	}
}

public abstract class UITweener : MonoBehaviour
{
	/// <summary>
	/// The stub's Method enum has only these four easings and the tween has no animationCurve,
	/// unlike NGUI, which also offers BounceIn and BounceOut and passes each sampled value through
	/// the curve before OnUpdate.
	/// </summary>
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
	public enum Style { Once, Loop, PingPong }

	public static UITweener current;
	public Method method = Method.Linear;
	public Style style = Style.Once;
	public bool ignoreTimeScale = true;
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	[NonSerialized] bool mStarted;
	[NonSerialized] float mStartTime;
	float mAmountPerDelta = 1f;
	float mFactor;

	float amountPerDelta
	{
		get
		{
			float a = duration > 0f ? 1f / duration : 1000f;
			return mAmountPerDelta < 0 ? -a : a;
		}
	}
	public float tweenFactor { get { return mFactor; } set { mFactor = Mathf.Clamp01(value); Sample(mFactor, false); } }

	void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!mStarted)
		{
			mStarted = true;
			// The start time and delay are measured on Time.time even when ignoreTimeScale is set,
			// so a slowed or paused time scale stretches or holds the delay, unlike NGUI, which
			// measures them in real time in that case.
			mStartTime = Time.time + delay;
		}
		if (Time.time + 1e-5f < mStartTime) return;
		float step = amountPerDelta;
		mFactor += step * delta;
		if (style == Style.Loop && mFactor > 1f) mFactor -= (float)Math.Floor(mFactor);
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 1f - (mFactor - (float)Math.Floor(mFactor)); mAmountPerDelta = -mAmountPerDelta; }
			else if (mFactor < 0f) { mFactor = -mFactor; mFactor -= (float)Math.Floor(mFactor); mAmountPerDelta = -mAmountPerDelta; }
		}
		if (style == Style.Once && (duration == 0f || mFactor > 1f - 1e-5f || mFactor < 1e-5f && step < 0))
		{
			mFactor = step > 0 ? 1f : 0f;
			Sample(mFactor, true);
			enabled = false;
			// Delegates added while these run are for the next run; the lasting ones follow them.
			List<EventDelegate> done = onFinished;
			onFinished = new List<EventDelegate>();
			UITweener before = current;
			current = this;
			EventDelegate.Execute(done);
			current = before;
			foreach (EventDelegate d in done) if (!d.oneShot) EventDelegate.Add(onFinished, d);
		}
		else Sample(mFactor, false);
	}

	public void Sample(float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		if (method == Method.EaseIn) val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
		else if (method == Method.EaseOut) val = Mathf.Sin(0.5f * Mathf.PI * val);
		else if (method == Method.EaseInOut) val = val - Mathf.Sin(val * 2f * Mathf.PI) / (2f * Mathf.PI);
		OnUpdate(val, isFinished);
	}

	public void Play() { Play(true); }
	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }
	public void Play(bool forward)
	{
		mAmountPerDelta = forward ? 1f : -1f;
		enabled = true;
		Update();
	}
	public void Toggle() { Play(mAmountPerDelta < 0); }

	/// <summary>Back to the start of its direction, sampled there; the delay counts again from the next play.</summary>
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mAmountPerDelta < 0 ? 1f : 0f;
		Sample(mFactor, false);
	}

	public void AddOnFinished(EventDelegate.Callback del) { EventDelegate.Add(onFinished, del); }
	public void AddOnFinished(EventDelegate del) { EventDelegate.Add(onFinished, del); }
	public void SetOnFinished(EventDelegate.Callback del) { EventDelegate.Set(onFinished, del); }

	protected abstract void OnUpdate(float factor, bool isFinished);

	/// <summary>Reuses the object's tween of that type (or adds one), from its current value, running at once; its On Finished stays.</summary>
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mAmountPerDelta = 1f;
		comp.style = Style.Once;
		comp.method = Method.Linear;
		comp.delay = 0f;
		comp.enabled = true;
		return comp;
	}

	protected static T Finish<T>(T comp) where T : UITweener
	{
		if (comp.duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	public bool worldSpace;

	public Vector3 value
	{
		get { return worldSpace ? transform.position : transform.localPosition; }
		set { if (worldSpace) transform.position = value; else transform.localPosition = value; }
	}
	protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) { return Begin(go, duration, pos, false); }
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos, bool worldSpace)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.worldSpace = worldSpace;
		comp.from = comp.value;
		comp.to = pos;
		return Finish(comp);
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }
	protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = Begin<TweenScale>(go, duration);
		comp.from = comp.value;
		comp.to = scale;
		return Finish(comp);
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Quaternion value { get { return transform.localRotation; } set { transform.localRotation = value; } }
	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = Quaternion.Euler(from * (1f - factor) + to * factor);
	}

	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		TweenRotation comp = Begin<TweenRotation>(go, duration);
		comp.from = comp.value.eulerAngles;
		comp.to = rot.eulerAngles;
		return Finish(comp);
	}
}

/// <summary>Fades the object's widget or panel, or else its SpriteRenderer.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	public float value
	{
		get
		{
			UIRect[] r = GetComponents<UIRect>();
			if (r.Length > 0) return r[0].alpha;
			SpriteRenderer[] s = GetComponents<SpriteRenderer>();
			return s.Length > 0 ? s[0].color.a : 1f;
		}
		set
		{
			foreach (UIRect r in gameObject.GetComponents<UIRect>()) r.alpha = value;
			foreach (SpriteRenderer s in gameObject.GetComponents<SpriteRenderer>()) { Color c = s.color; c.a = value; s.color = c; }
		}
	}
	protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;
		return Finish(comp);
	}
}
