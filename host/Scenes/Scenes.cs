// The scene descriptions: what each scene of the game holds, in place of the missing Unity scene files.
// Each builds the scene's root scripts on placeholders (SceneData fills the rest) and wires what the
// inspector or an animation would call: tween On Finished delegates and animation events.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		static GameObject uiRoot;

		/// <summary>What every scene holds: "UI Root" with NGUI's "Camera", and the "Main Camera"; the ending cheer prefabs' script.</summary>
		static void Rig()
		{
			uiRoot = SceneData.NewObject("UI Root", null);
			SceneData.Add<UIRoot>(uiRoot);
			GameObject ui = SceneData.NewObject("Camera", uiRoot.transform);
			SceneData.Add<Camera>(ui).orthographicSize = Screen.height / 2f;
			SceneData.Add<UICamera>(ui);
			GameObject main = SceneData.NewObject("Main Camera", null);
			main.tag = "MainCamera";
			main.transform.position = new Vector3(0, 0, -10);
			SceneData.Add<Camera>(main);
			foreach (string animal in new[] { "donut", "cat", "mouse", "rabbit" })
				Prefab<GameOverPlayerController>("AniPrefabs/pub_fab_" + animal);
		}

		/// <summary>A prefab of Resources with its script, given once: the prefab's data (the asset outlives scenes).</summary>
		static T Prefab<T>(string path) where T : Component
		{
			GameObject asset = (GameObject)Resources.Load(path);
			T[] have = asset.GetComponents<T>();
			return have.Length > 0 ? have[0] : SceneData.Add<T>(asset);
		}

		/// <summary>A scene's script on an object of its own name under the UI root.</summary>
		static T Script<T>() where T : Component
		{
			return SceneData.Add<T>(SceneData.NewObject(typeof(T).Name, uiRoot.transform));
		}

		/// <summary>A field that points at another object of the scene: the placeholder made for it goes.</summary>
		static GameObject Same(GameObject placeholder, Object real)
		{
			if (placeholder != real) Object.DestroyImmediate(placeholder);
			return (GameObject)real;
		}

		/// <summary>The hint hand that HandTips makes: a sprite, which fades, with its HandItem.</summary>
		static GameObject Hand()
		{
			Prefab<UISprite>("Prefabs/hand");
			return Prefab<HandItem>("Prefabs/hand").gameObject;
		}

		/// <summary>The replay/return panel: BtnPanel.ShowPanel slides it 800 down onto the screen, so it waits 800 above with its mask hidden.</summary>
		static void EndPanel(BtnPanel panel)
		{
			panel.transform.localPosition = new Vector3(0, 800, 0);
			panel.mask.gameObject.SetActive(false);
		}

		/// <summary>The inspector's On Finished of a tween: a method of a script, called by name.</summary>
		static T OnFinished<T>(T tween, MonoBehaviour target, string method) where T : UITweener
		{
			tween.onFinished.Add(new EventDelegate(target, method));
			return tween;
		}

		/// <summary>An animation clip of the given length that sends the named events at the given times.</summary>
		static AnimationClip Clip(string name, float length, bool loop, params object[] timesAndEvents)
		{
			AnimationClip clip = new AnimationClip { name = name, length = length, wrapMode = loop ? WrapMode.Loop : WrapMode.Once };
			for (int i = 0; i + 1 < timesAndEvents.Length; i += 2)
				clip.AddEvent(new AnimationEvent { time = System.Convert.ToSingle(timesAndEvents[i]), functionName = (string)timesAndEvents[i + 1] });
			return clip;
		}
	}
}
