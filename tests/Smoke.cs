using StandIn;
using Xunit;

public class Smoke
{
	[Fact]
	public void ManagersStart()
	{
		GameHost.Start();
		Assert.NotNull(scr_GameManager.Instance);
		Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Error"));
	}
}
