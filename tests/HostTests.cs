/*
 * Checks that each bad host command logs one line and leaves the session running, so a correct
 * click afterwards still takes effect.
 */
using Xunit;

namespace Tests
{
	public class HostTests
	{
		[Fact]
		public void AMisspeltCommandOrObjectPrintsOneLineAndTheGameGoesOn()
		{
			Play.Session("main");
			Play.Do("clik go_PlayBtn", "click go_PlayBtm", "click", "wait soon", "wait 1", "click go_PlayBtn");
			Assert.True(Play.Logged("unknown command: clik go_PlayBtn"));
			Assert.True(Play.Logged("no object go_PlayBtm"));
			Assert.True(Play.Logged("missing argument: click"));
			Assert.True(Play.Logged("not a number: soon"));
			Assert.True(Play.Logged("umeng Event clickplay"));
		}
	}
}
