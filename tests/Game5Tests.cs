/*
 * Plays the game room. A coin starts it, and the session's animal then walks each floor, touches a
 * box, picks the matching animal among three buttons, gets a star and climbs. Walking and climbing
 * are driven by time, so WalkToMiddle and ClimbTo poll positions in 0.05 s steps, capped at 500
 * steps (25 s). Floors move down 390 units per climb, so after floor f the go_Floors object sits
 * at y = -390·f. Animal builds the player clone's name from playerType, and every touch and
 * animation check uses it.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>game5, the game room, on locked floor 4: entered behind the lock as the store says paid.</summary>
	public class Game5Tests
	{
		/// <summary>The player in the room: the animal that the session chose.</summary>
		static string Animal { get { return "gameRoom_" + MainGameMgr.Instance().playerType + "(Clone)"; } }

		static void Enter()
		{
			// No wait here: the coin test measures its timings from the moment of entry.
			Play.EnterBought(4);
		}

		/// <summary>The right coin goes in and the room starts; it waits 1.5 s before the walk.</summary>
		static void InsertCoin()
		{
			// The 4.1 s matches the coin test's timeline: the coin lands at about 1.1 s and the
			// room is active by 4.1 s.
			Play.Do("click moneyS0", "wait 4.1");
		}

		static Transform Player { get { return Play.Find(Animal).transform; } }
		static Transform Floors { get { return Play.Find("go_Floors").transform; } }

		static void WalkToMiddle()
		{
			// Stops once the player is within 10 units of x = 0, or after 500 steps.
			for (int n = 0; Mathf.Abs(Player.localPosition.x) > 10 && n < 500; n++) Play.Do("wait 0.05");
		}

		/// <summary>Walks on until the climb to the next floor is over.</summary>
		static void ClimbTo(int floor)
		{
			// For floor 2 the loop waits until y is at most -779.99. The 0.01 absorbs float error,
			// and the extra 0.1 s lets the climb settle.
			for (int n = 0; Floors.localPosition.y > -390 * floor + 0.01f && n < 500; n++) Play.Do("wait 0.05");
			Play.Do("wait 0.1");
		}

		static string Sprite(string name) { return Play.Find(name).GetComponent<UISprite>().spriteName; }

		/// <summary>Clicks a button with (or without) the floor's animal; the three always hold it.</summary>
		static void Pick(int floor, bool right)
		{
			string animal = Sprite("go_Floors/" + floor + "/box/icon");
			// The box's animal must appear on one of the three buttons, or picking the right one
			// would be impossible.
			Assert.Contains(animal, new[] { Sprite("animalBtnS0/animal"), Sprite("animalBtnS1/animal"), Sprite("animalBtnS2/animal") });
			for (int i = 0; i < 3; i++)
				if ((Sprite("animalBtnS" + i + "/animal") == animal) == right) { Play.Do("click animalBtnS" + i); return; }
		}

		static void Meet(int floor)
		{
			WalkToMiddle();
			// Touching the floor's box stops the walk, and 2.5 s lets the three animals show and
			// start taking clicks.
			Play.Do("touch " + Animal + " go_Floors/" + floor + "/box", "wait 2.5");
		}

		[Fact]
		public void TheRightCoinFliesIntoTheSlotAndStartsTheRoomAWrongOneIsRefused()
		{
			Enter();
			PlayerType animal = MainGameMgr.Instance().playerType;
			// The session's animal is not Cat for this entry.
			Assert.NotEqual(PlayerType.Cat, animal);
			GameObject room = Play.Find("gameRoom");
			// moneyS1 is the wrong coin, which is refused with a sound.
			Play.Do("click moneyS1");
			Assert.True(Play.Logged("sound play s207_wrong"));
			Play.Do("click moneyS0");
			Assert.True(Play.Logged("umeng Event gamecentre1"));
			Play.Do("wait 0.9");
			// At 0.9 s the coin has not landed; by 1.1 s it has, and the machine animation and
			// sound start.
			Assert.False(Play.Logged("sound play s211_putin"));
			Play.Do("wait 0.2");
			Assert.True(Play.Logged("sound play s211_putin") && Play.Logged("anim ani trigger putIn") && Play.Logged("sound play s211_machineAll"));
			Assert.False(Play.Find("moneyS0").activeSelf);
			Play.Do("wait 2.8");
			// At 3.9 s the room is still hidden; at 4.1 s it is shown and the machine UI hidden.
			Assert.False(room.activeSelf);
			Play.Do("wait 0.2");
			Assert.True(room.activeSelf);
			Assert.False(Play.Find("MachineUI").activeSelf);
			Assert.True(Play.Logged("umeng PageBegin gamecentre1"));
			Play.Do("wait 1.5");
			Assert.True(Play.Logged("sound play s207_walk (loop)") && Play.Logged("anim " + Animal + " trigger walk"));
			Assert.Equal(animal, MainGameMgr.Instance().playerType);
			Assert.Equal("gameRoom_" + animal + "(Clone)", Play.Find("go_Screen").transform.GetComponentInChildren<GameRoomPlayer>().name);
			Play.NoErrors();
		}

		[Fact]
		public void ABoxShowsThreeAnimalsAWrongPickChangesNothingTheRightOneGivesAStarAndTheWalkGoesOn()
		{
			Enter();
			InsertCoin();
			Assert.Equal("s207_light_blue", Sprite("trans_Left/light00"));
			WalkToMiddle();
			// At 1.6 s the buttons do not yet take clicks, so this click is refused.
			Play.Do("touch " + Animal + " go_Floors/1/box", "wait 1.6", "click animalBtnS0");
			Assert.True(Play.Logged("animalBtnS0 does not take the tap (its collider is off)"));
			Play.Do("wait 0.9");
			Assert.True(Play.Logged("anim " + Animal + " trigger wait") && Play.Logged("sound stop s207_walk") && Play.Logged("sound play s207_question"));
			// One picture sound per animal button: three.
			Assert.Equal(3, Play.Count("sound play s207_showpictures"));
			// Floor 9, the top that a floor may take, offers three names of its animal's kind too.
			System.Collections.Generic.List<string> names = GameRoomMgr.Instance().GetAnimalNamesWithFloor(9);
			Assert.Equal(3, names.Count);
			Assert.Contains(GameRoomMgr.Instance().curGameRoomFloor.GetAnimalName(), names);
			// The open box's collider is off: the player's second touch is refused and opens nothing.
			Play.Clear();
			Play.Do("touch " + Animal + " go_Floors/1/box", "wait 1.6");
			// The log holds exactly the echoed commands and the refusal, so a second touch causes
			// nothing else.
			Assert.Equal(new[] { "> touch " + Animal + " go_Floors/1/box", "go_Floors/1/box does not take the tap (its collider is off)", "> wait 1.6" }, Engine.Lines);
			Play.Clear();
			Pick(1, false);
			// Only the echo and the wrong sound are logged: a wrong pick changes nothing else.
			Assert.Equal(2, Engine.Lines.Count);
			Assert.Equal("sound play s207_wrong", Engine.Lines[1]);
			Assert.False(Play.Find("star1").activeSelf);
			Pick(1, true);
			Assert.True(Play.Logged("sound play s207_right"));
			Play.Do("wait 0.6");
			// 0.6 s after a right pick, the first light has switched to its "_1" sprite and star1
			// shows.
			Assert.EndsWith("_1", Sprite("trans_Left/light00"));
			GameObject star = Play.Find("star1");
			Assert.True(star.activeSelf && !Play.Find("star2").activeSelf);
			Assert.True(Play.Find("starEffect").GetComponent<ParticleSystem>().isPlaying);
			Assert.Equal(star.transform.position, Play.Find("starEffect").transform.position);
			Assert.False(Play.Logged("anim " + Animal + " trigger walk"));
			Play.Do("wait 0.5");
			// The walk resumes 1.1 s after the right pick, not before.
			Assert.True(Play.Logged("anim " + Animal + " trigger walk") && Play.Logged("sound play s207_walk (loop)"));
			ClimbTo(1);
			Assert.True(Play.Logged("sound play s207_climb") && Play.Logged("anim " + Animal + " trigger climbup"));
			// After the first climb the floors sit at y = -390.
			Assert.Equal(-390, Floors.localPosition.y, 2);
			// The light is back on its blue sprite for the new floor.
			Assert.Equal("s207_light_blue", Sprite("trans_Left/light00"));
			Play.NoErrors();
		}

		[Fact]
		public void AWholeClimbWithOneWrongPickEndsAtTheTopWithTheCheerAndTheReplayPanel()
		{
			Enter();
			InsertCoin();
			for (int f = 1; f <= 8; f++)
			{
				Meet(f);
				// Floor 1 gets one wrong pick before the right one, so the totals are 8 right and
				// 1 wrong.
				if (f == 1) Pick(f, false);
				Pick(f, true);
				ClimbTo(f);
			}
			Assert.Equal(8, Play.Count("sound play s207_right"));
			Assert.Equal(1, Play.Count("sound play s207_wrong"));
			Assert.Equal(8, Play.Count("sound play s207_climb"));
			Assert.True(Play.Find("star8").activeSelf);
			Assert.False(Play.Find("go_WinLight").activeSelf);
			Play.Clear();
			WalkToMiddle();
			// Touching the "over" object at the top ends the climb.
			Play.Do("touch " + Animal + " over");
			Assert.True(Play.Logged("sound stop s207_walk") && Play.Logged("sound play s207_speak_rabbit_cheer") && Play.Logged("anim " + Animal + " trigger cheer"));
			Assert.True(Play.Find("go_WinLight").activeSelf && Play.Find("btnPanel").activeSelf);
			// The replay panel shows at once, but its mask appears only after 2.6 s.
			Assert.False(Play.Find("btnPanel/mask").activeSelf);
			Play.Do("wait 2.6");
			Assert.True(Play.Find("btnPanel/mask").activeSelf);
			Assert.Equal(0, Play.Find("btnPanel").transform.localPosition.y, 2);
			Assert.EndsWith("_1", Sprite("trans_Left/light00"));
			float x = Player.localPosition.x;
			Play.Do("wait 1");
			// The player stays at the same x for a second after the end, so the walk has stopped.
			Assert.Equal(x, Player.localPosition.x);
			Play.NoErrors();
		}
	}
}
