/*
 * Tests the panel manager from the managers prefab: panels kept by name under the UI root, the
 * button lock and the black-screen fade on unscaled time.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class CoreFlowTests
{
	[Fact]
	public void PanelsAreKeptByNameUnderTheUIRoot()
	{
		GameHost.Start();
		Engine.Step(3);
		Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Error"));
		scr_PanelManager panels = scr_PanelManager.Instance;

		UIPanel panel = panels.AddPanel("TestPanel");
		Assert.Same(panels.uiRoot.transform, panel.transform.parent);
		Assert.Same(panel, panels.GetOrAddPanel("TestPanel"));
		panel.gameObject.SetActive(false);
		// Adding an existing name returns the same panel and reactivates it instead of making a
		// second one.
		Assert.Same(panel, panels.AddPanel("TestPanel"));
		Assert.True(panel.gameObject.activeSelf);

		panels.DeletePanel("TestPanel");
		Engine.Step();
		Assert.Null(panels.GetPanel("TestPanel"));
		Assert.True(panel == null);
		// An unknown name returns null and logs the error the test looks for.
		Assert.Null(panels.AddPanel("NoSuchPanel"));
		Assert.Contains(Engine.Logs, l => l == "Error: No panel NoSuchPanel");
	}

	[Fact]
	public void ButtonLockRefusesClicksForItsTime()
	{
		GameHost.Start();
		scr_PanelManager panels = scr_PanelManager.Instance;

		Assert.True(panels.LockButtons());
		Assert.True(panels.CheckLock());
		Assert.False(panels.LockButtons());
		// The lock time in seconds times 60 frames, plus one frame, outlasts the lock.
		Engine.Step(Mathf.CeilToInt(panels.buttonLockTime * 60) + 1);
		Assert.False(panels.CheckLock());
		Assert.True(panels.LockButtons());
	}

	[Fact]
	public void BlackScreenFadeRunsOnUnscaledTime()
	{
		GameHost.Start();
		scr_PanelManager panels = scr_PanelManager.Instance;
		Time.timeScale = 0;

		// With timeScale 0 the 1 s fade is near half at 30 frames and full at 61.
		panels.EnableBlackScreen(true, 1f);
		Engine.Step(30);
		Assert.InRange(panels.blackScreen.alpha, 0.4f, 0.6f);
		Engine.Step(31);
		Assert.Equal(1f, panels.blackScreen.alpha);

		panels.EnableBlackScreen(false, true);
		Assert.False(panels.IsBlackScreenOn);
	}
}
