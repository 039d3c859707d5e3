using Xunit;

// xunit runs test classes in parallel; the engine stand-in is one static scene, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
	[Fact]
	public void NewDemianGameOpensTheTutorialRoomWithItsFirstMessage()
	{
		using (Play play = new Play("Demian"))
		{
			Assert.Contains("room 0_0\nMessagePopup: text_0_0_1", play.Screen);
			Assert.Contains("MessagePopup: text_0_0_2", play.Run("tap"));
			Assert.Contains("mArrowObj shown", play.Screen);
		}
	}
}
