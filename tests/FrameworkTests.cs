using Neuron;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	// The Neuron framework under every job.
	public class FrameworkTests
	{
		[Fact]
		public void EasesRunFromStartToEnd()
		{
			Assert.Equal(0f, new CEaseBounceOut().GetTime(0f), 3);
			Assert.Equal(1f, new CEaseBounceOut().GetTime(1f), 3);
			Assert.Equal(1f, new CEaseCircIn().GetTime(1f), 3);
		}
	}
}
