using UnityEngine;
using Xunit;

namespace Tests
{
	public class TitleTests
	{
		static void OpenGate()
		{
			Play.Start("main", setup: () => MainGameMgr.Instance().PlayOP());
			Play.Do("wait 1", "click go_ParentsBtn", "wait 0.5");
		}

		static int Factor(int i)
		{
			return int.Parse(Play.Find("numberS" + i).GetComponent<UISprite>().spriteName.Substring("h54_num_000".Length));
		}

		static void Answer(int n)
		{
			if (n >= 10) Play.Do("click " + n / 10);
			Play.Do("click " + n % 10);
		}

		[Fact]
		public void TheParentGateOpensTheParentsAreaOnTheRightProduct()
		{
			OpenGate();
			Assert.True(Play.Find("gate").activeSelf);
			Answer(Factor(0) * Factor(1));
			Assert.False(Play.Find("gate").activeSelf);
			Assert.True(Play.Find("center").activeSelf);
			Play.NoErrors();
		}
	}
}
