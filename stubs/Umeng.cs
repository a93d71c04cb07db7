// Stand-in for the Umeng analytics SDK: each call is printed as one line and goes nowhere.
using UnityEngine;

namespace Umeng
{
	public class Analytics
	{
		protected static void Print(string call) { Engine.Log("umeng " + call); }
		public static void SetLogEnabled(bool value) { Print("SetLogEnabled " + value); }
		public static void StartWithAppKeyAndChannelId(string appKey, string channelId) { Print("Start " + appKey + " " + channelId); }
		public static void Event(string eventId) { Print("Event " + eventId); }
		public static void PageBegin(string pageName) { Print("PageBegin " + pageName); }
		public static void PageEnd(string pageName) { Print("PageEnd " + pageName); }
	}

	public class GA : Analytics
	{
		public static void StartLevel(string level) { Print("StartLevel " + level); }
		public static void FinishLevel(string level) { Print("FinishLevel " + level); }
	}
}
