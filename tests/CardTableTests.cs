using System.Collections.Generic;
using System.Linq;
using Boomlagoon.JSON;
using StandIn;
using UnityEngine;
using Xunit;

public class CardTableTests
{
	/// <summary>
	/// Starts the host, sets level index 1, then makes a level of the given number of combat room
	/// configs, numbered 0 upward, the resource manager's current level.
	/// </summary>
	static void StartLevel(int rooms)
	{
		GameHost.Start();
		scr_GameManager.levelIndex = 1;
		List<scr_RoomConfig> configs = new List<scr_RoomConfig>();
		for (int i = 0; i < rooms; i++)
			configs.Add(new scr_RoomConfig(i) { roomType = LoF.roomTypeEnum.Combat });
		scr_ResourceManager.Instance.currentLevel = new scr_Level { roomConfigList = configs };
	}

	// The tutorial's table, entered from the lobby in cards-tutorial mode.
	static scr_CardTableForTuto TutorialTable(JSONObject saved)
	{
		GameHost.StartCardsTutorial(saved);
		return scr_PanelManager.Instance.Get3DKit("TowerTutorial").GetComponent<scr_CardTableForTuto>();
	}

	// The HUD's glyph-key counter at the tutorial's table.
	static scr_GlyphKey GlyphKey()
	{
		TutorialTable(null);
		// 300 frames let the lobby hand over to the table before the level panel is searched for
		// the counter.
		Engine.Step(300);
		return scr_PanelManager.Instance.GetPanelLevel().GetComponentInChildren<scr_GlyphKey>();
	}

	[Fact]
	public void TutorialTableDealsInRemappedOrderOnceShuffled()
	{
		JSONObject saved = new JSONObject();
		saved.Add("TutoRoom_0", true);
		saved.Add("TutoRoom_1", true);
		scr_CardTableForTuto table = TutorialTable(saved);
		List<int> dealt = new List<int>();
		int firstFrame = 0;
		// Each frame appends the cards that have just become active, lowest index first within a
		// frame, so dealt records the deal order. firstFrame is overwritten until something is
		// dealt, which leaves it at the frame of the first deal.
		for (int frame = 0; frame < 300; frame++)
		{
			Engine.Step();
			if (dealt.Count == 0)
				firstFrame = frame;
			dealt.AddRange(Enumerable.Range(0, table.cards.Count).Where(i => table.cards[i].gameObject.activeSelf && !dealt.Contains(i)));
		}

		// The lobby's frames, the tutorial's half second, then the 1.5 s shuffle.
		Assert.InRange(firstFrame, 120, 130);
		// With rooms 0 and 1 saved, eight cards are dealt in this remapped order rather than by
		// index, and each ends on its own slot position.
		Assert.Equal(new[] { 0, 1, 2, 6, 4, 3, 5, 7 }, dealt);
		for (int i = 0; i < 8; i++)
			Assert.Equal(table.GetCardSlot(i), table.cards[i].tr.localPosition);
		Assert.True(table.arrayBuilt);
		Assert.False(scr_PanelManager.Instance.onEnteringTable);
		Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Error"));
	}

	[Fact]
	public void ShufflerDressesItsCardsThenPlaysOnce()
	{
		StartLevel(4);
		scr_CardTable table = scr_PanelManager.Instance.Get3DKit("Tower").GetComponent<scr_CardTable>();
		Engine.Step();
		scr_Shuffler shuffler = table.shuffler.GetComponent<scr_Shuffler>();
		// Before Init the shuffler stands still, with its animator at speed 0 and its scaler
		// already at this scale.
		Assert.Equal(0f, shuffler.animator.speed);
		Assert.Equal(new Vector3(3.5f, 3.5f, 1f), shuffler.scaler.transform.localScale);

		// In the lobby state the colour is the next level's; a skull's difficulty bounds the chest.
		string colour = "_" + (LoF.colorType)2;
		Dictionary<string, string[]> chests = new Dictionary<string, string[]>
		{
			{ "Other_SkullEasy", new[] { "Main_NoChest", "Main_SmallChest" } },
			{ "Other_SkullMedium", new[] { "Main_SmallChest", "Main_MediumChest" } },
			{ "Other_SkullHard", new[] { "Main_MediumChest", "Main_BigChest" } },
		};
		string[] Names(scr_ShuffleCard card) => card.recto.materials.Concat(card.verso.materials).Select(m => m.mainTexture.name).ToArray();
		Assert.Equal(new[] { "Background" + colour, "Main_Challenge_Standard", "Empty", "Verso" + colour }, Names(shuffler.cards[2]));
		string[] boss = Names(shuffler.cards[0]);
		// Card 0 is the boss card, whose chest comes from the medium pair. For card 1 the chest
		// must fit its own skull at index 2, whichever difficulty that is.
		Assert.Contains(boss[1], chests["Other_SkullMedium"]);
		Assert.Equal(new[] { "Background" + colour, "Other_SkullBoss", "Verso" + colour }, new[] { boss[0], boss[2], boss[3] });
		string[] other = Names(shuffler.cards[1]);
		Assert.Contains(other[1], chests[other[2]]);

		table.Init(2);
		Assert.Equal(1f, shuffler.animator.speed);
		Assert.Contains(LoF_AudioManager.Instance.uiSFX.cardShuffle, LoF_AudioUtilities.currentSounds);
		// The effect turns on at the 12th or 13th frame after Init; 12 frames later it has been
		// moved under the table.
		Engine.Step(11);
		Assert.False(shuffler.fx.activeSelf);
		Engine.Step(2);
		Assert.True(shuffler.fx.activeSelf);
		Engine.Step(12);
		Assert.Same(table.transform, shuffler.fx.transform.parent);
		table.shuffler.SendMessage("EndAnim");
		Assert.False(table.shuffler.activeSelf);
		Assert.False(shuffler.fx.activeSelf);
		Engine.Step(120);
		Assert.True(table.arrayBuilt);
		Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Error"));
	}

	[Fact]
	public void DevSkipHidesTheShuffle()
	{
		scr_CardTableForTuto table = TutorialTable(null);
		scr_DevManager.Instance.Skip = true;
		Engine.Step(10);
		Assert.False(table.shuffler.activeSelf);
		Assert.Equal(0f, table.shuffler.GetComponent<scr_Shuffler>().animator.speed);
	}

	[Fact]
	public void GlyphKeyShowsTheCountAndFadesWithIt()
	{
		scr_GlyphKey key = GlyphKey();
		scr_ExtraCardDeck deck = scr_ResourceManager.Instance.currentLevel.cardTable.extraCardDeck;
		scr_GOList.Instance.avatar.glyphKey = 2;
		Engine.Step(70);
		Assert.Equal("x2", key.countLabel.text);
		Assert.Equal(1f, key.countLabel.alpha);
		Assert.True(deck.animator.GetBool("Show") && deck.animator.GetBool("Interest"));

		scr_GOList.Instance.avatar.glyphKey = 0;
		Engine.Step(70);
		Assert.Equal("x0", key.countLabel.text);
		Assert.Equal(0f, key.countLabel.alpha);
		Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Error"));
	}

	[Fact]
	public void GlyphKeyStaysHiddenWhileTheExtraDeckIsHidden()
	{
		scr_GlyphKey key = GlyphKey();
		scr_ExtraCardDeck deck = scr_ResourceManager.Instance.currentLevel.cardTable.extraCardDeck;
		scr_ExtraCardDeck towerDeck = scr_PanelManager.Instance.Get3DKit("Tower").GetComponent<scr_CardTable>().extraCardDeck;
		// The Tower kit's deck is hidden while the counter belongs to the tutorial table; the
		// label text still updates, but alpha stays 0.
		towerDeck.DeckShowChanged(false);
		scr_GOList.Instance.avatar.glyphKey = 1;
		Engine.Step(70);
		Assert.Equal("x1", key.countLabel.text);
		Assert.Equal(0f, key.countLabel.alpha);

		// Shown again, the deck brings the key back, without the effect of the change missed meanwhile.
		towerDeck.DeckShowChanged(true);
		Engine.Step(70);
		Assert.Equal(1f, key.countLabel.alpha);
		Assert.False(deck.animator.GetBool("Interest"));
	}
}
