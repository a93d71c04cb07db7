/*
 * Plays the box game: faces pop out of the box over four rounds, each one dragged onto the place
 * of the same name under s209_fab_scene; then a match, or the fuse's own timer, lights the fuse
 * and fireworks end the game. Faces lists the box's current children named "biaoqing…", so the
 * list shrinks as faces are placed. Spot turns a scene object into a screen point and Drag moves
 * the mouse there, so each face lands on its own place. BoxScript.Count is read as a static round
 * counter: 4 after the rounds and 0 after replay.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class Game7Tests
	{
		/// <summary>game7 is on locked floor 6: the store says paid, then the elevator goes there.</summary>
		static void Enter()
		{
			Play.EnterBought(6);
			Play.Do("wait 3");
		}

		static string[] Faces()
		{
			return Play.Find("BoxScript").transform.Cast<Transform>().Select(t => t.name).Where(n => n.StartsWith("biaoqing")).ToArray();
		}

		static Vector3 Spot(string name) { return UICamera.ScreenPoint(Play.Find(name)); }

		/// <summary>Takes an object with the mouse, moves the pointer to a screen point and lets go.</summary>
		static void Drag(string what, Vector3 to)
		{
			// InvariantCulture keeps a decimal point in the pointer coordinates whatever the
			// machine's locale.
			Play.Do("mouse down " + what, string.Format(CultureInfo.InvariantCulture, "pointer {0} {1}", to.x, to.y), "mouse up", "wait 0.1");
		}

		/// <summary>Plays the four rounds, each face onto its place; returns how many faces were placed.</summary>
		static int Rounds()
		{
			int placed = 0;
			for (int round = 0; round < 4; round++)
			{
				// Rounds after the first wait 3.5 s for the box to turn and the next faces to come
				// out.
				if (round > 0) Play.Do("wait 3.5");
				// Faces() is read once per round into an array, so moving faces out during the
				// loop does not disturb it.
				foreach (string face in Faces())
				{
					Drag("BoxScript/" + face, Spot("s209_fab_scene/" + face));
					placed++;
				}
			}
			return placed;
		}

		static bool Active(string name) { return Play.Find(name).activeInHierarchy; }

		[Fact]
		public void FacesFlyOutAndAreMatchedOverFourRoundsAndAFaceLetGoElsewhereGoesBack()
		{
			Enter();
			Assert.Equal(1, Play.Count("sound play s209_boxin"));
			// A quarter turn about z: half of it in z and in w.
			Quaternion q = BoxScript.ChangeRotation(Play.Find("BoxScript"), 0, 0, 2, 90, false, 0);
			// The 1e-3 tolerance allows for 0.7071 being √½ rounded.
			Assert.Equal(new[] { 0f, 0f, 0.7071f, 0.7071f }, new[] { q.x, q.y, q.z, q.w }, (a, b) => Mathf.Abs(a - b) < 1e-3f);
			Assert.True(Active("_s209_hand_helper"));
			Play.Do("mouse enter Huochai");
			// Before the rounds are done, the match does not take the pointer.
			Assert.True(Play.Logged("Huochai does not take the tap (its collider is off)"));

			string face = "BoxScript/" + Faces()[0];
			Vector3 start = Play.Find(face).transform.position;
			Assert.Equal(new Vector3(0, -7, 0), start);
			// Screen point 512 300 is no face's place, so the face returns to its start and turns
			// sad.
			Drag(face, new Vector3(512, 300, 0));
			Assert.Equal(start, Play.Find(face).transform.position);
			Assert.True(Play.Find(face).GetComponent<Animator>().GetBool("toSad"));
			Assert.False(Active("_s209_hand_helper"));
			// A refused face plays no box sound, so the count is still the entry's 1.
			Assert.Equal(1, Play.Count("sound play s209_boxin"));

			int placed = Rounds();
			// One box sound at entry plus one per face placed.
			Assert.Equal(1 + placed, Play.Count("sound play s209_boxin"));
			// Three box turns, one between each pair of the four rounds.
			Assert.Equal(3, Play.Count("sound play s209_boxturn"));
			Assert.Equal(3, Play.Count("anim _boxObject play Box_rotation"));
			Assert.True(Active("Safety_Fuse_Line"));
			Assert.Equal(4, BoxScript.Count);
			Assert.Empty(Faces());
			// Every face stays on its place, happy, through the later rounds.
			foreach (Transform spot in Play.Find("s209_fab_scene").transform)
				foreach (Transform f in spot)
				{
					Assert.Equal(spot.position, f.position);
					Assert.True(f.GetComponent<Animator>().GetBool("toHappy"));
				}
			Assert.Equal(placed, Play.Find("s209_fab_scene").transform.Cast<Transform>().Sum(t => t.childCount));
			Assert.False(Active("_s209_hand_helper"));
			// Once all rounds are done, the match takes the pointer.
			Assert.True(UICamera.IsHit(Play.Find("Huochai")));
			Play.NoErrors();
		}

		[Fact]
		public void TheMatchLightsTheFuseOnceAndADroppedMatchFallsAndTheBoxGivesAnother()
		{
			Enter();
			Rounds();
			Play.Do("mouse enter Huochai");
			Drag("myhuochai(Clone)", Spot("s209_huo"));
			// A match dropped on s209_huo is removed and the fire shows.
			Assert.Null(GameObject.Find("myhuochai(Clone)"));
			Assert.True(Active("fireGameObject"));
			Assert.True(Play.Logged("sound play s209_fireline"));
			Play.Do("wait 2");
			Assert.Equal(new Vector3(0, 0, 0), Play.Find("fireGameObject").transform.position);

			Play.Do("mouse enter Huochai");
			// A match dropped away from the fuse falls: more than 3 units lower after 1 s.
			Drag("myhuochai(Clone)", new Vector3(900, 300, 0));
			float let = Play.Find("myhuochai(Clone)").transform.position.y;
			Play.Do("wait 1");
			Assert.True(Play.Find("myhuochai(Clone)").transform.position.y < let - 3);
			// The box's own start, 3 s after round four, does not light the fuse again.
			Assert.Equal(1, Play.Count("sound play s209_fireline"));
			Assert.Equal(1, Play.Count("anim Safety_Fuse_Line play s209_act_line_burn"));
			Play.Do("wait 1.6");
			Assert.Null(GameObject.Find("myhuochai(Clone)"));
			Play.Do("mouse enter Huochai");
			// The fallen match is gone after another 1.6 s, and hovering the match gives a new
			// one.
			Assert.NotNull(GameObject.Find("myhuochai(Clone)"));
			Play.NoErrors();
		}

		[Fact]
		public void TheFuseLightsByItselfTheFireworksEndTheGameAndReplayStartsAfresh()
		{
			Enter();
			Rounds();
			// Without any match, the fuse lights by itself 3.5 s after round four.
			Play.Do("wait 3.5");
			Assert.True(Play.Logged("sound play s209_fireline"));
			Assert.True(Play.Logged("anim Safety_Fuse_Line play s209_act_line_burn"));
			// The hand's index follows the player type in the order Donut, Rabbit, Mouse, Cat.
			int hand = new[] { PlayerType.Donut, PlayerType.Rabbit, PlayerType.Mouse, PlayerType.Cat }.ToList().IndexOf(MainGameMgr.Instance().playerType);
			Assert.Equal(new Vector3(7.857466f, -11f, -1.37f), Play.Find("_handList" + hand).transform.localPosition);

			Play.Do("wait 7.6");
			Assert.True(Play.Find("s209_fab_scene").transform.localScale.x < 0.8f);
			Assert.False(Active("Huochai"));
			Assert.False(Active("_handList" + hand));
			Assert.True(Active("btnPanel"));
			Assert.False(Active("btnPanel/mask"));
			// The replay panel starts out at y 800 without its mask. It slides to 0 with the mask
			// about 7 s later.
			Assert.Equal(800, Play.Find("btnPanel").transform.localPosition.y, 1);
			Assert.True(Active("_particalList0"));
			Play.Do("wait 3");
			Assert.True(Play.Logged("sound play s209_ready1") && Play.Logged("sound play s209_fire1") && Play.Logged("sound play s209_ready3"));
			// The first bursts remove themselves after their time; the big fireworks go on.
			Assert.Null(GameObject.Find("_particalList0"));
			Assert.True(Active("_particalList4"));

			Play.Do("wait 7");
			Assert.True(Active("btnPanel/mask"));
			Assert.Equal(0, Play.Find("btnPanel").transform.localPosition.y, 1);
			Play.Do("click go_Replay", "wait 4");
			Assert.Equal("game7", Application.loadedLevelName);
			// Replay reloads game7 with the round counter back at 0, faces in the box and the hint
			// hand shown.
			Assert.Equal(0, BoxScript.Count);
			Assert.NotEmpty(Faces());
			Assert.True(Active("_s209_hand_helper"));
			Play.NoErrors();
		}
	}
}
