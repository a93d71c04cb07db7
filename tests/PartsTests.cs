// Components that no script places: each on an object as a scene or prefab would hold it, run by the engine.
using UnityEngine;
using Xunit;

namespace Tests
{
	public class PartsTests
	{
		/// <summary>
		/// Resets the engine quietly and seeds Random with 1, as Play.Start does, but loads no
		/// scene and clears no singletons, so each test builds only the objects it needs.
		/// </summary>
		static void Empty()
		{
			Engine.Echo = false;
			Engine.Reset();
			Random.InitState(1);
		}

		/// <summary>
		/// Reads the sprite name of the UISprite on the object that the host's Find resolves for
		/// the path.
		/// </summary>
		static string Sprite(string path) { return Play.Find(path).GetComponent<UISprite>().spriteName; }

		[Fact]
		public void MarqueeClickRunsOneLapOfLightsAroundLightS()
		{
			Empty();
			SceneData.NewObject("lightS", null);
			Marquee marquee = SceneData.Add<Marquee>(SceneData.NewObject("Marquee", null));
			Engine.Run(1);
			// The picture drifts left from the middle, a unit a second.
			Assert.InRange(marquee.sprite.transform.localPosition.x, -1.05f, -0.9f);
			Assert.Equal("s207_light_yellow", Sprite("light_left/light00"));
			Assert.Equal("s207_light_blue", Sprite("light_left/light01"));
			// The click on btn starts the lap, and 0.34 s later the lights have moved on by the
			// steps that the next asserts expect.
			Play.Do("click btn", "wait 0.34");
			// 21 steps on: the lit window is lights 21..35, the rest dark blue.
			Assert.Equal("s207_light_blue", Sprite("light_left/light00"));
			Assert.NotEqual("s207_light_blue", Sprite("light_right/light00"));
			// A further second ends the lap, so the first left and right lights read yellow again
			// and light_down/light13 is dark.
			Play.Do("wait 1");
			Assert.Equal("s207_light_yellow", Sprite("light_left/light00"));
			Assert.Equal("s207_light_yellow", Sprite("light_right/light00"));
			Assert.Equal("s207_light_blue", Sprite("light_down/light13"));
			Play.NoErrors();
		}

		[Fact]
		public void GameLightSetsItsColourSpriteClampedToTheFourColours()
		{
			Empty();
			GameLight light = SceneData.Add<GameLight>(SceneData.NewObject("GameLight", null));
			// One step lets GameLight set up its icon before SetLightColor is called on it.
			Engine.Step();
			// 7 lies above the four colours, so the sprite asserted is the one that the clamp
			// gives for the top colour.
			light.SetLightColor(7);
			Assert.Equal("s207_light_yellow_1", light.icon.spriteName);
			light.SetDefault();
			Assert.Equal("s207_light_blue", light.icon.spriteName);
		}

		[Fact]
		public void AniMoveWalksRightWhileWalkingThenJumpsAndCheers()
		{
			Empty();
			GameObject donut = new GameObject("donut");
			Animator animator = donut.AddComponent<Animator>();
			// AniMove moves the object only while the animator is in this state, as the end of the
			// test shows, so the state is registered with a one-second looping clip.
			animator.AddState("s207_act_donut_walk", new AnimationClip { length = 1, wrapMode = WrapMode.Loop }, null);
			donut.AddComponent<AniMove>();
			// 2.9 s of walking puts x near 8.7, about three units a second, and no cheer has been
			// logged yet.
			Engine.Run(2.9f);
			Assert.InRange(donut.transform.position.x, 8.6f, 8.8f);
			Assert.False(Play.Logged("anim donut Cheer=True"));
			// Crossing three seconds ends the walk: run speed goes to 0 and Cheer is set.
			Engine.Run(0.2f);
			Assert.True(Play.Logged("anim donut Runspeed=0"));
			Assert.True(Play.Logged("anim donut Cheer=True"));
			// The controller leaves the walk on Cheer: out of the walk state it no longer moves.
			animator.Play("s207_act_donut_cheer");
			float x = donut.transform.position.x;
			Engine.Run(1);
			Assert.Equal(x, donut.transform.position.x);
			Play.NoErrors();
		}

		[Fact]
		public void CameraFitSizeStretchesTheBackgroundAndRaisesTheLayerOnAWideScreen()
		{
			Empty();
			// The screen settings are shared engine state, so they are saved here and restored in
			// finally for later tests, while this test uses a 1024×576 full screen.
			int w = Screen.width, h = Screen.height;
			bool full = Screen.fullScreen;
			Screen.width = 1024; Screen.height = 576; Screen.fullScreen = true;
			try
			{
				// The asserts follow with no Engine.Step, so the fit is expected to happen when
				// the component is added.
				CameraFitSize fit = SceneData.Add<CameraFitSize>(SceneData.NewObject("CameraFitSize", null));
				Assert.True(Screen.fullScreen);
				Assert.Equal(1.3f, fit.bg.transform.localScale.x, 3);
				Assert.Equal(1.7333f, fit.bg.transform.localScale.y, 3);
				Assert.Equal(3.3333f, fit.gameLayer.transform.localPosition.y, 3);
			}
			finally { Screen.width = w; Screen.height = h; Screen.fullScreen = full; }
		}

		[Fact]
		public void UIViewportFitsItsCameraBetweenTheTwoCorners()
		{
			Empty();
			// A camera tagged MainCamera is created first, and the viewport's fit depends on it.
			GameObject main = new GameObject("Main Camera") { tag = "MainCamera" };
			main.AddComponent<Camera>();
			Camera cam = new GameObject("viewCam").AddComponent<Camera>();
			UIViewport view = cam.gameObject.AddComponent<UIViewport>();
			view.topLeft = new GameObject("topLeft").transform;
			view.topLeft.position = new Vector3(-2.5f, 2.5f, 0);
			view.bottomRight = new GameObject("bottomRight").transform;
			view.bottomRight.position = new Vector3(2.5f, -2.5f, 0);
			Engine.Step();
			Rect r = cam.rect;
			// Compares rect x, y, width, height and orthographic size with a 1e-4 tolerance, since
			// they come out of float arithmetic.
			Assert.Equal(new[] { 0.3125f, 0.25f, 0.375f, 0.5f, 0.5f }, new[] { r.x, r.y, r.width, r.height, cam.orthographicSize }, (a, b) => Mathf.Abs(a - b) < 1e-4f);
			Play.NoErrors();
		}

		[Fact]
		public void ParticleSysDestroyRemovesItsEffectAfterItsTime()
		{
			Empty();
			GameObject fx = SceneData.NewObject("fx", null);
			SceneData.Add<particleSysDestroy>(fx);
			// The effect still exists at 1.9 s and is gone by 2.1 s, so its lifetime lies between
			// the two; the null checks use Unity's equality, which is true for a destroyed object.
			Engine.Run(1.9f);
			Assert.True(fx != null);
			Engine.Run(0.2f);
			Assert.True(fx == null);
		}

		[Fact]
		public void AboutColliderMakesItsFaceDraggable()
		{
			Empty();
			GameObject face = SceneData.NewObject("face", null);
			SceneData.Add<AboutCollider>(face);
			// One step lets AboutCollider's start-up add exactly one mytuozhuai component.
			Engine.Step();
			Assert.Single(face.GetComponents<mytuozhuai>());
			Play.NoErrors();
		}

		[Fact]
		public void BiaoqingItemSnapsOntoItsPlaceAfterThreeSecondsOnlyWhenClose()
		{
			Empty();
			// The plain smile and cry objects at the origin are the places the items snap to,
			// matched by name.
			GameObject place = SceneData.NewObject("smile", null), far = SceneData.NewObject("cry", null);
			GameObject near = SceneData.NewObject("smile", null), away = SceneData.NewObject("cry", null);
			// The near item sits 1 unit from its place and the away item 2 units from its own, so
			// the snapping distance lies between 1 and 2.
			near.transform.position = new Vector3(1, 0, 0);
			away.transform.position = new Vector3(2, 0, 0);
			SceneData.Add<BiaoqingItem>(near);
			SceneData.Add<BiaoqingItem>(away);
			// Nothing snaps before three seconds; the checks straddle that mark at 2.9 s and 3.1
			// s.
			Engine.Run(2.9f);
			Assert.Null(near.transform.parent);
			Engine.Run(0.2f);
			Assert.Same(place.transform, near.transform.parent);
			Assert.Equal(Vector3.zero, near.transform.localPosition);
			Assert.Null(away.transform.parent);
			Play.NoErrors();
		}

		static void Database(params InvBaseItem[] items)
		{
			// Adds an InvDatabase on a new object that holds the given items, so the equipping
			// components can resolve ids against it.
			SceneData.Add<InvDatabase>(SceneData.NewObject("db", null)).items.AddRange(items);
		}
		/// <summary>
		/// Tests compare items by reference with Assert.Same, so the equipment must hold these same
		/// shared instances.
		/// </summary>
		static readonly InvBaseItem sword = new InvBaseItem { id = 1, name = "Sword", slot = InvBaseItem.Slot.Weapon, iconName = "sword" };
		static readonly InvBaseItem shield = new InvBaseItem { id = 2, name = "Shield", slot = InvBaseItem.Slot.Shield, iconName = "shield" };

		[Fact]
		public void EquipItemsEquipsTheListedItemsOnceAndWarnsOfUnknownOnes()
		{
			Empty();
			Database(sword, shield);
			GameObject hero = new GameObject("hero");
			// Id 9 matches no database item and should give a debug warning, not an exception.
			hero.AddComponent<EquipItems>().itemIDs = new[] { 1, 2, 9 };
			Engine.Step();
			InvEquipment eq = hero.GetComponent<InvEquipment>();
			Assert.Same(sword, eq.GetItem(InvBaseItem.Slot.Weapon).baseItem);
			Assert.Same(shield, eq.GetItem(InvBaseItem.Slot.Shield).baseItem);
			Assert.True(Play.Logged("debug warning Can't resolve the item ID of 9"));
			// EquipItems removes itself after equipping, so it runs once.
			Assert.Null(hero.GetComponent<EquipItems>());
		}

		static UIEquipmentSlot Slot(InvEquipment eq, InvBaseItem.Slot which)
		{
			// Names the object after the slot, such as WeaponSlot, so that host commands can click
			// it.
			UIEquipmentSlot slot = SceneData.Add<UIEquipmentSlot>(SceneData.NewObject(which + "Slot", null));
			slot.equipment = eq;
			slot.slot = which;
			return slot;
		}

		[Fact]
		public void EquipRandomItemEquipsOnClickAndTheSlotShowsAndSwapsIt()
		{
			Empty();
			Database(sword);
			InvEquipment eq = new GameObject("hero").AddComponent<InvEquipment>();
			new GameObject("equipRandom").AddComponent<EquipRandomItem>().equipment = eq;
			UIEquipmentSlot slot = Slot(eq, InvBaseItem.Slot.Weapon), shieldSlot = Slot(eq, InvBaseItem.Slot.Shield);
			Engine.Step();
			Assert.False(slot.icon.enabled);
			Play.Do("click equipRandom");
			Assert.Equal("sword", slot.icon.spriteName);
			Assert.True(slot.icon.enabled);
			// Clicking the filled weapon slot picks the sword up into UIItemSlot.held and empties
			// the icon.
			Play.Do("click WeaponSlot");
			Assert.False(slot.icon.enabled);
			Assert.Same(sword, UIItemSlot.held.baseItem);
			// The shield slot doesn't take the sword: it stays empty and the sword stays held.
			Play.Do("click ShieldSlot");
			Assert.False(shieldSlot.icon.enabled);
			Assert.Same(sword, UIItemSlot.held.baseItem);
			// Clicking the weapon slot again puts the sword back and clears held.
			Play.Do("click WeaponSlot");
			Assert.True(slot.icon.enabled);
			Assert.Null(UIItemSlot.held);
			Play.NoErrors();
		}
	}
}
