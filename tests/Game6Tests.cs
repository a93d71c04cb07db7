/*
 * Tests the cinema floor, reached straight from the elevator. The film list flies in, a card click
 * runs the projector and then logs a Java call to play that card's film, and the list comes back
 * when the film ends or the Back key closes it. Java holds the logged call's prefix. A card's film
 * number is its index plus one, so cinemaItem1 plays film 2 and cinemaItem4 plays film 5.
 * EnterCinema's keepPrefs decides whether stored preferences carry into the new session, which the
 * badge test relies on.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	public class Game6Tests
	{
		const string Java = "java com.ixmero.shoppingmall.UnityPlayerNativeActivity.playMoive(https://video.example/cinema/film";

		/// <summary>From the elevator to floor 5, the cinema, as far as the cards' landing.</summary>
		static void EnterCinema(bool keepPrefs = false)
		{
			// keepPrefs = true starts a fresh session but keeps stored preferences, such as which
			// new badges were seen.
			Play.Session("floorChoose", keepPrefs);
			Play.EnterFloor(5);
			Play.Do("wait 2");
		}

		static bool Active(string name) { return Play.Find(name).activeInHierarchy; }
		static bool Clickable(string name) { return UICamera.IsHit(Play.Find(name)); }

		[Fact]
		public void TheFilmListFliesInAndTakesClicksWhenTheGridTweenEnds()
		{
			Play.Session("floorChoose");
			Play.EnterFloor(5);
			Assert.Equal("game6", Application.loadedLevelName);
			Assert.True(Play.Find("grid").GetComponent<TweenPosition>().enabled);
			// Cards do not take clicks while the grid's tween is still running.
			Assert.False(Clickable("cinemaItem0"));
			Play.Do("wait 2");
			Assert.True(Play.Logged("sound play shoppingmall_bg_game (loop)"));
			Assert.True(Play.Logged("sound play s208_filmin"));
			// Six rows are fetched, one per card, and all six take clicks after the 2 s.
			Assert.True(Play.Logged("avoscloud find VideoList: 6 rows"));
			for (int i = 0; i < 6; i++) Assert.True(Clickable("cinemaItem" + i));
			Assert.True(Active("cinemaItem1/newIcon") && Active("cinemaItem2/newIcon"));
			// Among cards 0 to 3, only 1 and 2 carry the new badge.
			Assert.False(Active("cinemaItem0/newIcon") || Active("cinemaItem3/newIcon"));
			Play.NoErrors();
		}

		[Fact]
		public void AClickedCardRunsTheProjectorThenPlaysItsOwnFilm()
		{
			EnterCinema();
			Play.Clear();
			Play.Do("click cinemaItem1");
			Assert.True(Play.Logged("sound play s208_film1"));
			Assert.True(Play.Logged("umeng Event movie2"));
			// The clicked card and its badge hide, and the other cards stop taking clicks.
			Assert.False(Active("cinemaItem1") || Active("cinemaItem1/newIcon"));
			Assert.False(Clickable("cinemaItem0"));
			// The clone of the clicked card is the one that flies to the projector.
			GameObject copy = Play.Find("cinemaItem1(Clone)");
			Play.Do("wait 1.1");
			// After 1.1 s the clone has shrunk to zero at the projector's position.
			Assert.Equal(Vector3.zero, copy.transform.localScale);
			Assert.Equal(Play.Find("go_CameraMachine").transform.position, copy.transform.position);
			Assert.True(Play.Logged("sound stop shoppingmall_bg_game"));
			Assert.True(Active("light") && Play.Find("Sprite").GetComponent<TweenRotation>().enabled);
			Assert.False(Active("goHomeBtn"));
			Assert.False(Play.Logged(Java + "2.mp4)"));
			Play.Do("wait 2");
			// The play call comes in the following 2 s, exactly once.
			Assert.Equal(1, Play.Count(Java + "2.mp4)"));
			Play.NoErrors();
		}

		[Fact]
		public void TheListComesBackAtTheFilmsEndOrOnTheBackKeyAndHomeGoesToTheElevator()
		{
			EnterCinema();
			Play.Do("click cinemaItem1", "wait 5", "key Escape");
			// Escape at 5 s into the film closes it, and that closing is logged.
			Assert.True(Play.Logged("java playMoive https://video.example/cinema/film2.mp4: closed by the Back key"));
			Play.Do("wait 2");
			Assert.True(Clickable("cinemaItem1") && Active("goHomeBtn") && !Active("light"));
			Play.Clear();
			Play.Do("click cinemaItem4", "wait 4");
			Assert.True(Play.Logged(Java + "5.mp4)"));
			// 12 s lets film 5 play through to its end.
			Play.Do("wait 12");
			// The film closed by the Back key never reports an end; the one played out does.
			Assert.False(Play.Logged("umeng FinishLevel movie2"));
			Assert.True(Play.Logged("umeng FinishLevel movie5"));
			Assert.True(Play.Logged("sound play shoppingmall_bg_game (loop)"));
			Assert.True(Clickable("cinemaItem4") && Active("goHomeBtn") && !Active("light"));
			// 7 s covers the load back to the elevator scene.
			Play.Do("click goHomeBtn", "wait 7");
			Assert.Equal("floorChoose", Application.loadedLevelName);
			Play.NoErrors();
		}

		[Fact]
		public void TheNewBadgesShowOnTheFirstVisitAndAreKeptAsSeenForLaterRuns()
		{
			EnterCinema();
			Assert.True(Active("cinemaItem1/newIcon"));
			Assert.True(Active("cinemaItem2/newIcon"));
			Play.Do("click cinemaItem1", "wait 1");
			Assert.False(Active("cinemaItem1/newIcon"));
			EnterCinema(keepPrefs: true);
			// Card 2 was never clicked yet is no longer new: one visit marks all badges as seen.
			Assert.False(Active("cinemaItem1/newIcon"));
			Assert.False(Active("cinemaItem2/newIcon"));
			Play.NoErrors();
		}
	}
}
