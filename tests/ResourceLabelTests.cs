/*
 * Checks two resource counters against the UILabel they drive: scr_PlayerResourceLabel mirrors a
 * scr_ResourceManager resource onto the label on its own object, and scr_ResourceLabel is fed
 * values through UpdateResource and ForceUpdateResource. Each component is added to an inactive
 * object and has its fields set before activation, so its enable-time code sees the configured
 * values. The engine is then stepped and the displayed text is read back step by step, checking
 * that a count-up never runs backwards or overshoots.
 */
using LoF;
using StandIn;
using UnityEngine;
using Xunit;

public class ResourceLabelTests
{
	/// <summary>
	/// Creates a named object parented under parent, for the effect and label children that the
	/// components reference.
	/// </summary>
	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	[Fact]
	public void PlayerLabelCountsAGainUpWithTheLootEffectAndSnapsBackWhenDisabled()
	{
		GameHost.Start();
		GameObject host = new GameObject("ManaLabel");
		// Kept inactive until every field below is set, so the counter starts with the font sizes,
		// the rate and lootFX already in place.
		host.SetActive(false);
		UILabel label = host.AddComponent<UILabel>();
		scr_PlayerResourceLabel counter = host.AddComponent<scr_PlayerResourceLabel>();
		counter.type = resourceType.Mana;
		counter.normalLabelFontSize = 20;
		counter.scaledLabelFontSize = 24;
		counter.bubbleEffectFontSize = 28;
		counter.changeAmountRate = 0.02f;
		counter.lootFX = Child(host, "lootFX");
		counter.lootFX.SetActive(false);
		host.SetActive(true);
		Engine.Step();
		// The start value is read from the manager itself, so the checks hold whatever Mana the
		// game starts with.
		int start = scr_ResourceManager.Instance.GetResource(resourceType.Mana);
		Assert.Equal(start.ToString(), label.text);

		// A gain of 100: on each of the next 60 steps the shown value may only stay or rise, and
		// never pass start + 100.
		scr_ResourceManager.Instance.SetResourceChanges(resourceType.Mana, 100, Vector2.zero, false);
		int shown = start;
		for (int i = 0; i < 60; i++)
		{
			Engine.Step();
			int value = int.Parse(label.text);
			Assert.InRange(value, shown, start + 100);
			shown = value;
			// At step 10 the count is still running: lootFX is on and the font is at the bubble
			// size 28 instead of the normal 20.
			if (i == 10)
				Assert.True(counter.lootFX.activeSelf && label.fontSize == 28 && value < start + 100);
		}
		Assert.Equal(start + 100, shown);
		Assert.Equal(20, label.fontSize);
		// The effect outlasts the count and must be off 31 steps later.
		Engine.Step(31);
		Assert.False(counter.lootFX.activeSelf);

		// A drop of 60, then the object is disabled mid-count: the label must already read start +
		// 40 at the normal size, not a value partway.
		scr_ResourceManager.Instance.SetResourceChanges(resourceType.Mana, -60, Vector2.zero, false);
		Engine.Step(5);
		host.SetActive(false);
		Assert.Equal((start + 40).ToString(), label.text);
		Assert.Equal(20, label.fontSize);
		Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Error"));
	}

	/// <summary>
	/// Builds a scr_ResourceLabel with a count label, an "added" child 30 units up with its own
	/// label, and an effect prefab, all wired while inactive.
	/// </summary>
	static scr_ResourceLabel CustomLabel(bool timer)
	{
		GameObject host = new GameObject("Label");
		host.SetActive(false);
		scr_ResourceLabel label = host.AddComponent<scr_ResourceLabel>();
		label.timer = timer;
		label.resourceLabel = Child(host, "count").AddComponent<UILabel>();
		label.addedResource = Child(host, "added");
		label.addedResource.transform.localPosition = new Vector3(0, 30, 0);
		label.addedResourceLabel = label.addedResource.AddComponent<UILabel>();
		label.addingFXPrefab = new GameObject("AddFX");
		host.SetActive(true);
		return label;
	}

	[Fact]
	public void RiseIsCountedOnTheAddedLabelThenJoinsTheCountWhileADropShowsAtOnce()
	{
		GameHost.Start();
		scr_ResourceLabel label = CustomLabel(false);
		// ForceUpdateResource sets 50 directly; UpdateResource(150) then starts a rise of 100.
		label.ForceUpdateResource(50);
		label.UpdateResource(150);
		int added = 0;
		for (int i = 0; i < 200; i++)
		{
			Engine.Step();
			// The added child hides once the rise is done, which ends the loop; until then the
			// main count stays at 50 while +N climbs to 100.
			if (!label.addedResource.activeSelf)
				break;
			Assert.Equal("50", label.resourceLabel.text);
			// Empty text counts as 0; otherwise the leading plus sign is stripped before parsing.
			int value = label.addedResourceLabel.text.Length == 0 ? 0 : int.Parse(label.addedResourceLabel.text.TrimStart('+'));
			Assert.InRange(value, added, 100);
			added = value;
		}
		Assert.Equal(100, added);
		Assert.Equal("150", label.resourceLabel.text);
		// The effect prefab is instantiated under the label, so it is found by Unity's "(Clone)"
		// name.
		Assert.True(label.transform.Find("AddFX(Clone)").gameObject.activeSelf);

		// A drop shows on the very call, with no step in between, and the added child is hidden
		// shortly after.
		label.UpdateResource(120);
		Assert.Equal("120", label.resourceLabel.text);
		Engine.Step(5);
		Assert.False(label.addedResource.activeSelf);
		Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Error"));
	}

	[Fact]
	public void TimerModeSplitsAtAHundred()
	{
		GameHost.Start();
		scr_ResourceLabel label = CustomLabel(true);
		// 345 reads as 3 and 45, each padded to two digits.
		label.ForceUpdateResource(345);
		Assert.Equal("03:45", label.resourceLabel.text);
	}
}
