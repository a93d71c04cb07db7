// Stand-in for the Android app's Java side: the activity class that the game reaches through
// AndroidJavaClass, and UnityPlayer.UnitySendMessage, which hands a result back to a game object by name
// on the next frame. The 360 store answers unpaid, the redeem-code check refuses every code and the
// free-download offer installs nothing; the video player plays for VideoSeconds, then reports its end,
// unless the Back key closes it first (unreported: the game takes the key itself).
using UnityEngine;

namespace com.unity3d.player
{
	public static class UnityPlayer
	{
		public static void UnitySendMessage(string objectName, string methodName, string message)
		{
			Engine.Post(() =>
			{
				GameObject go = GameObject.Find(objectName);
				if (go == null) Engine.Log("UnitySendMessage: no object " + objectName);
				else go.SendMessage(methodName, message);
			});
		}
	}
}

namespace com.ixmero.shoppingmall
{
	using com.unity3d.player;

	public static class UnityPlayerNativeActivity
	{
		public static float VideoSeconds = 10f;

		static void Print(string line) { Engine.Log("java " + line); }

		/// <summary>The Back key's exit: the app ends.</summary>
		public static void exitApp(string flag)
		{
			Print("exitApp: the app exits");
			Application.Quit();
		}

		public static void downloadSetup(string owned)
		{
			Print("downloadSetup: nothing installed");
			UnityPlayer.UnitySendMessage("FloorChoose", "DoSetFreePanel", "0");
		}

		public static void do360SinglePay(string floor) { Print("do360SinglePay " + floor + ": unpaid"); }

		public static void do360AllPay(string floors) { Print("do360AllPay " + floors + ": unpaid"); }

		public static void sendMSG_CDKey(string code) { Print("sendMSG_CDKey \"" + code + "\": refused"); }

		public static void playMoive(string url)
		{
			Print("playMoive " + url + ": playing");
			Watch(url, Time.time + VideoSeconds);
		}

		/// <summary>The player looks at each frame: the Back key closes it without a report; else at its end it reports.</summary>
		static void Watch(string url, float end)
		{
			Engine.Post(() =>
			{
				if (GameObject.Find("Cinema") == null) return;
				if (Input.GetKeyDown(KeyCode.Escape)) { Print("playMoive " + url + ": closed by the Back key"); return; }
				if (Time.time + 1e-4f < end) { Watch(url, end); return; }
				Print("playMoive " + url + ": ended");
				UnityPlayer.UnitySendMessage("Cinema", "VideoOver", "");
			});
		}
	}
}
