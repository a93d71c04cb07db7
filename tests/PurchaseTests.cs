/*
 * Drives the floor-choice scene through its purchase paths: the redeem-code dialog, the free
 * panel, the pay panel, the iOS panel behind the parent gate, and the store's paid answer. Store
 * and native calls show up as log lines with their answers, so unpaid answers are checked there
 * while the locks stay at Default. Paid answers arrive through Play.StorePays or a GoOnSuccess
 * message. The unlocked state is then read back after a new session that keeps PlayerPrefs.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	public class PurchaseTests
	{
		/// <summary>
		/// Reads the floors from FloorChoose in the current scene, so it works only after a session
		/// has loaded floorChoose.
		/// </summary>
		static Floor[] Floors { get { return Play.Find("FloorChoose").GetComponent<FloorChoose>().floorS; } }

		/// <summary>
		/// Takes each floor's Lock flag in floor order, so that whole arrays can be compared.
		/// </summary>
		static bool[] Locks()
		{
			Floor[] f = Floors;
			bool[] l = new bool[f.Length];
			for (int i = 0; i < f.Length; i++) l[i] = f[i].Lock;
			return l;
		}

		/// <summary>
		/// Locks of a fresh install for floors 0 to 6: floors 2, 3, 4 and 6 are locked.
		/// </summary>
		static readonly bool[] Default = { false, false, true, true, true, false, true };
		/// <summary>
		/// All seven floors unlocked, since a new bool array is all false.
		/// </summary>
		static readonly bool[] Open = new bool[7];

		[Fact]
		public void ALockedFloorOpensTheRedeemDialogOrTheFreePanelAndStaysLocked()
		{
			Play.Session("floorChoose");
			// RideTo(2) holds the up button for 2 × 1.2 + 0.1 = 2.5 s so the car is at floor 2
			// before its button is tapped.
			Play.RideTo(2);
			Play.Do("click floorS2");
			Assert.True(Play.Find("_DhPanel").activeInHierarchy);
			// The first tap on _dhBtn sends an empty code and the second sends the typed one; both
			// are logged as refused.
			Play.Do("click _dhBtn", "type Control-Input-Field 1234-ABCD", "click _dhBtn");
			Assert.True(Play.Logged("java sendMSG_CDKey \"\": refused"));
			Assert.True(Play.Logged("java sendMSG_CDKey \"1234-ABCD\": refused"));
			Play.Do("wait 1", "click _closeDhBtn");
			Assert.False(Play.Find("_DhPanel").activeInHierarchy);
			Play.RideTo(1);
			Play.Do("click floorS3");
			Assert.True(Play.Find("_freePanel").activeSelf);
			Assert.False(Play.Find("_progress_bar").activeSelf);
			Play.Do("click _free_btn");
			Assert.True(Play.Logged("java com.ixmero.shoppingmall.UnityPlayerNativeActivity.downloadSetup(0)"));
			Play.Do("wait 0.1");
			Assert.False(Play.Find("_freePanel").activeSelf);
			Assert.True(Play.Find("_free_btn").activeSelf);
			// Neither the redeem path nor the free path unlocks anything.
			Assert.Equal(Default, Locks());
			Play.NoErrors();
		}

		[Fact]
		public void ThePayPanelAsksTheStoreForEachFloorAndTheStoreAnswersUnpaid()
		{
			Play.Session("floorChoose");
			Play.RideTo(3);
			// Four single-floor requests and one buy-all go out; the log shows floors 2, 6, 4 and
			// 3 and an all-floors request with 7.
			Play.Do("click floorS3", "click _SingleBtn1", "click _SingleBtn2", "click _SingleBtn3", "click _SingleBtn4", "click _BuyAllBtn");
			foreach (string floor in new[] { "2", "6", "4", "3" })
				Assert.True(Play.Logged("java do360SinglePay " + floor + ": unpaid"));
			Assert.True(Play.Logged("java do360AllPay 7: unpaid"));
			Play.Do("wait 1");
			Assert.Equal(Default, Locks());
			Play.Do("click _GoDuihuanBtn");
			Assert.True(Play.Find("_DhPanel").activeInHierarchy);
			Assert.False(Play.Find("_PayPanel").activeSelf);
			Play.Do("click _closeDhBtn", "click floorS3", "click _GobackBtn");
			Assert.False(Play.Find("_PayPanel").activeSelf);
			Play.NoErrors();
		}

		[Fact]
		public void TheIosPanelBuysAndRestoresBehindTheParentGateAndTheStoreAnswersUnpaid()
		{
			// The platform is shared state: on iPhone the iOS panel shows instead of the free
			// panel, and finally restores Android for the other tests.
			Application.platform = RuntimePlatform.IPhonePlayer;
			try
			{
				Play.Session("floorChoose");
				Play.RideTo(4);
				Play.Do("click floorS4", "wait 0.1");
				Assert.True(Play.Find("iapController").activeSelf);
				Assert.False(Play.Find("_freePanel").activeSelf);
				Play.Do("click buy_floos_btn");
				Assert.True(Play.Find("iapController/gate").activeSelf);
				// No purchase call goes out until the gate is solved.
				Assert.False(Play.Logged("ios BuySomething com.ixmero.shoppingmall.fourgame: unpaid"));
				Play.SolveGate("iapController/gate");
				Assert.True(Play.Logged("ios BuySomething com.ixmero.shoppingmall.fourgame: unpaid"));
				Play.Do("click restore_buy_floos_btn");
				Play.SolveGate("iapController/gate");
				Assert.True(Play.Logged("ios RestoreBuy: nothing to restore"));
				Play.Do("wait 0.1");
				Assert.Equal(Default, Locks());
				Play.Do("click close_btn");
				Assert.False(Play.Find("iapController").activeSelf);
				Play.Do("click go_MainPageBtn", "wait 1");
				// Leaving for the main page removes the iOS store observer.
				Assert.True(Play.Logged("ios RemoveObserver"));
				Play.NoErrors();
			}
			finally { Application.platform = RuntimePlatform.Android; }
		}

		[Fact]
		public void TheStoresPaidAnswerOpensItsFloorsAndTheStateLastsAReload()
		{
			Play.Session("floorChoose");
			// Paying for floor 2 unlocks it and at once swaps its single button for the disabled
			// one and hides buy-all.
			Play.StorePays("2");
			Assert.False(Floors[2].Lock);
			Assert.False(Play.Find("_SingleBtn1").activeSelf);
			Assert.True(Play.Find("_SingleBtn1_disable").activeSelf);
			Assert.False(Play.Find("_BuyAllBtn").activeSelf);
			// A new session that keeps PlayerPrefs still shows floor 2 open, so the unlock was
			// saved.
			Play.Session("floorChoose", keepPrefs: true);
			Play.Do("wait 0.1");
			Assert.Equal(new[] { false, false, false, true, true, false, true }, Locks());
			Assert.False(Play.Find("_SingleBtn1").activeSelf);
			// The paid answer for 7 unlocks every floor.
			Play.StorePays("7");
			Assert.Equal(Open, Locks());
			Play.Session("floorChoose", keepPrefs: true);
			Assert.Equal(Open, Locks());
			Play.NoErrors();
		}

		[Fact]
		public void TheIosPurchaseOpensEveryFloorAtOnceAndAfterTheNextStart()
		{
			Play.Session("floorChoose");
			Play.Do("wait 0.1");
			Play.Find("iapController").SetActive(true);
			// GoOnSuccess stands as the iOS store's success answer: it saves gameLock as 1, plays
			// the unlock sound and opens all floors.
			Play.Find("iapController").SendMessage("GoOnSuccess");
			Assert.Equal(1, PlayerPrefs.GetInt("gameLock"));
			Assert.True(Play.Logged("sound play s202_jiesuo"));
			Assert.Equal(Open, Locks());
			// Start rather than Session, so the title's own path runs on the saved prefs before
			// play leads to floorChoose.
			Play.Start("main", keepPrefs: true);
			Play.Do("wait 4", "click go_PlayBtn", "wait 5");
			Assert.Equal("floorChoose", Application.loadedLevelName);
			Assert.Equal(Open, Locks());
			Play.NoErrors();
		}
	}
}
