using Xunit;
namespace Tests.SyvaZo
{
	public class SmokeTests
	{
		[Fact]
		public void Runs() { Assert.True( true ); }
	}
}
