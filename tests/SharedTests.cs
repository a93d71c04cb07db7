/*
 * Exercises parts the scenes share: the audio manager's channels, the event manager's listeners,
 * the ending cheer, the end-of-game panel and the hint hand. Most tests start a session through
 * Play and observe through the log, objects found by name and component fields. The event test
 * builds its own EventMgr and needs no session.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	public class SharedTests
	{
		[Fact]
		public void AudioMgrPlaysEachChannelLoopsUntilStoppedAndForgetsItsSourcesOnAChange()
		{
			Play.Session("loading");
			AudioMgr audio = AudioMgr.Instance();
			AudioSource music = audio.Play("s201_bg", AudioMgr.SOUND_TYPE.BackgroundMusic, true);
			// Background music reuses one source, so a second play returns the same source with
			// the new clip.
			Assert.Same(music, audio.Play("s202_liftup", AudioMgr.SOUND_TYPE.BackgroundMusic, true));
			Assert.Equal("s202_liftup", music.clip.name);
			AudioSource voice = audio.Play("s202_speak_cat_greet", AudioMgr.SOUND_TYPE.ManSound, false);
			// Overlapping voice lines get separate sources.
			Assert.NotSame(voice, audio.Play("s202_speak_cat_happy", AudioMgr.SOUND_TYPE.ManSound, false));
			Play.Do("wait 1.1");
			// After 1.1 s the first voice line has finished, so its source is reused.
			Assert.Same(voice, audio.Play("s202_speak_cat_wait2", AudioMgr.SOUND_TYPE.ManSound, false));
			// An unknown clip name gives null instead of a source.
			Assert.Null(audio.Play("no_such_clip", AudioMgr.SOUND_TYPE.OtherSound, false));
			AudioSource lift = audio.Play("s202_liftdown", AudioMgr.SOUND_TYPE.OtherSound, true);
			Play.Do("wait 2");
			// A looping effect is still playing after 2 s, until it is stopped by name or by
			// channel.
			Assert.True(lift.isPlaying);
			audio.Stop("s202_liftdown");
			Assert.False(lift.isPlaying);
			audio.Play("s202_liftdown", AudioMgr.SOUND_TYPE.OtherSound, true);
			audio.Stop(AudioMgr.SOUND_TYPE.OtherSound);
			Assert.False(lift.isPlaying);
			// A clip played by itself takes an idle source and plays once, whatever looped there before.
			audio.Play(lift.clip);
			Assert.True(lift.isPlaying && !lift.loop);
			audio.Stop(AudioMgr.SOUND_TYPE.BackgroundMusic);
			Assert.True(Play.Logged("sound stop s202_liftup"));
			audio.DestroyAll();
			// DestroyAll forgets the sources, so the next music play makes a new one.
			Assert.NotSame(music, audio.Play("s201_bg", AudioMgr.SOUND_TYPE.BackgroundMusic, true));
		}

		[Fact]
		public void EventMgrCallsEachListenerOnceAndNoneAfterItIsRemoved()
		{
			int first = 0, second = 0;
			EventMgr.EventDelegate<StartJuice> one = e => first++;
			EventMgr.EventDelegate<StartJuice> two = e => second++;
			EventMgr events = new EventMgr();
			events.AddListener(one);
			events.AddListener(two);
			events.Raise(StartJuice.CreatNewObject());
			// An event of another type reaches neither StartJuice listener.
			events.Raise(PutItemOver.CreatNewObject());
			Assert.Equal(1, first);
			Assert.Equal(1, second);
			// Removing one listener leaves the other one called.
			events.RemoveListener(one);
			events.Raise(StartJuice.CreatNewObject());
			Assert.Equal(1, first);
			Assert.Equal(2, second);
			events.RemoveListener(two);
			events.Raise(StartJuice.CreatNewObject());
			Assert.Equal(2, second);
		}

		[Fact]
		public void TheEndingCheerShowsItsItemAndCheersInTheSessionsVoice()
		{
			Play.Session("loading", seed: 3);
			// The animal comes from the session start, so the test reads it back instead of
			// assuming one for seed 3.
			string animal = MainGameMgr.Instance().playerType.ToString().ToLower();
			GameObject cheer = (GameObject)Object.Instantiate(Resources.Load(MainGameMgr.Instance().GetGameOverPlayerResourecName()));
			GameOverPlayerController ending = cheer.GetComponent<GameOverPlayerController>();
			ending.Play2Ani();
			Assert.True(ending.itemS[1].activeSelf);
			Assert.False(ending.itemS[0].activeSelf);
			// The cheer voice starts between 1.4 s and 1.6 s after Play2Ani.
			Play.Do("wait 1.4");
			Assert.False(Play.Logged("sound play pub_speak_" + animal + "_cheer"));
			Play.Do("wait 0.2");
			Assert.True(Play.Logged("sound play pub_speak_" + animal + "_cheer"));
			// With the Mutli colour set, Play3Ani shows the given candy sprite untinted, that is,
			// in white.
			FairyFlossMgr.Instance().currentColor = BottleColor.Mutli;
			ending.Play3Ani("s204_bang_1", "s204_manhuatang4_1");
			Assert.True(ending.itemS[2].activeSelf);
			Assert.Equal("s204_manhuatang4_1", ending.spriteS[1].spriteName);
			Assert.Equal(Color.white, ending.spriteS[1].color);
			Play.NoErrors();
		}
	
		[Fact]
		public void TheEndPanelSlidesInThenReplaysTheSameGameDirectlyOrReturnsThroughLoading()
		{
			Play.Session("floorChoose");
			// EnterFloor(0) skips the ride, taps floorS0 and waits for game1 to load.
			Play.EnterFloor(0);
			Assert.Equal("game1", Application.loadedLevelName);
			BtnPanel panel = Play.Find("btnPanel").GetComponent<BtnPanel>();
			panel.ShowPanel(1);
			Assert.True(panel.gameObject.activeSelf);
			Assert.False(panel.mask.gameObject.activeSelf);
			// By 1.6 s the panel has slid to y = 0 and its mask is on.
			Play.Do("wait 1.6");
			Assert.True(panel.mask.gameObject.activeSelf);
			Assert.Equal(0f, panel.transform.localPosition.y);
			Play.Clear();
			// Replay plays the button sound between 0.1 s and 0.3 s after the tap and loads game1
			// directly, with no loading scene, keeping the landscape setting.
			Play.Do("click go_Replay", "wait 0.1");
			Assert.False(Play.Logged("sound play pub_botton"));
			Play.Do("wait 0.2");
			Assert.True(Play.Logged("sound play pub_botton"));
			Assert.Equal(new[] { "level load game1" }, Engine.Lines.FindAll(l => l.StartsWith("level load")).ToArray());
			Assert.True(LoadingMgr.Instance().landScape);
			Assert.Equal(LoadingMgr.Instance().landScape, LoadingMgr.Instance().oldlandSpace);
			Play.Find("btnPanel").GetComponent<BtnPanel>().ShowPanel(0);
			// Return goes through loading, which leads on to floorChoose about four seconds later.
			Play.Do("wait 0.6", "click go_Return", "wait 0.3");
			Assert.Equal("loading", Application.loadedLevelName);
			Play.Do("wait 4");
			Assert.Equal("floorChoose", Application.loadedLevelName);
		}
	
		[Fact]
		public void TheHintHandGoesToItsTargetFadesAndReplaysEveryFiveSecondsUntilTouchedOrStopped()
		{
			Play.Session("floorChoose");
			Play.EnterFloor(1);
			HandTips tips = Play.Find("handTip").GetComponent<HandTips>();
			// Steps up to 600 frames until the first hand appears, so the test doesn't rest on the
			// exact delay.
			for (int i = 0; i < 600 && tips.currentHand == null; i++) Engine.Step();
			HandItem hand = tips.currentHand;
			Vector3 start = hand.transform.position;
			Play.Do("wait 0.5");
			Assert.NotEqual(start, hand.transform.position);
			// Half a second in, the hand has moved and its alpha is part-way through the fade.
			Assert.InRange(hand.GetComponent<TweenAlpha>().value, 0.1f, 0.9f);
			Play.Do("wait 0.6");
			// By 1.1 s the hand has been destroyed, which Unity's == null reports.
			Assert.True(hand == null);
			for (int i = 0; i < 300 && tips.currentHand == null; i++) Engine.Step();
			Assert.True(tips.currentHand != null);
			hand = tips.currentHand;
			// Touching the hint area removes the hand at once.
			Play.Do("mouse down handTip", "mouse up");
			Assert.True(hand == null && tips.currentHand == null);
			tips.StopTip();
			// Six seconds is longer than the five-second repeat, so no hand appearing shows that
			// StopTip holds.
			Play.Do("wait 6");
			Assert.True(tips.currentHand == null);
			tips.StartTip();
			// BeginScale pulses a hand: scale 1.1 at 0.5 s and back to 1 at 1 s.
			tips.BeginScale(start);
			Transform pulse = tips.currentHand.transform;
			Play.Do("wait 0.5");
			Assert.Equal(1.1f, pulse.localScale.x, 2);
			Play.Do("wait 0.5");
			Assert.Equal(1f, pulse.localScale.x, 2);
			Play.Do("wait 5");
			// Five seconds later exactly one cloned hand exists, so the repeats don't pile up.
			Assert.Single(System.Array.FindAll(tips.GetComponentsInChildren<HandItem>(), h => h.name == "hand(Clone)"));
		}
	}
}
