/*
 * Opens the title panel and clicks character cards to check where a pick leads. On a first run it
 * goes to the tutorial; with skipAll or in a demo build it goes to the lobby; once the tutorial is
 * done it opens character selection. Panels are looked up by name through scr_PanelManager, and
 * each test steps the engine long enough for the transitions to finish before checking which
 * panels, music and scenes remain.
 */
using StandIn;
using UnityEngine;
using LoF;
using Xunit;

public class TitleScreenTests
{
	static scr_Panel_TitleScreen OpenTitle()
	{
		GameHost.Start();
		// Three steps let the title bring up its companion panels and splash music.
		scr_Panel_TitleScreen title = scr_PanelManager.Instance.AddPanel("TitleScreen").GetComponent<scr_Panel_TitleScreen>();
		Engine.Step(3);
		return title;
	}

	static UIPanel Panel(string name)
	{
		return scr_PanelManager.Instance.GetPanel(name);
	}

	static UIButton Card(CharacterEnum character)
	{
		// Cards are found by the path "cards/" plus the enum name.
		return Panel("3DCards_CharacterSelection").transform.Find("cards/" + character).GetComponent<UIButton>();
	}

	// A user's click: it reaches the card's onClick only while the button is enabled.
	static void Click(CharacterEnum character)
	{
		UICamera.Notify(Card(character).gameObject, "OnClick", null);
	}

	static void AssertRanClean()
	{
		Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Error"));
	}

	[Fact]
	public void TitleOpensThenAPickedCardLeadsToTheTutorial()
	{
		scr_Panel_TitleScreen title = OpenTitle();
		LoF_AudioManager audio = LoF_AudioManager.Instance;

		Assert.True(title.title.activeSelf);
		Assert.True(Panel("Background").GetComponent<scr_Panel_Background>().sigil.activeSelf);
		Assert.NotNull(Panel("3DCards_CharacterSelection"));
		Assert.NotNull(Panel("ContentUpdate"));
		Assert.Same(audio.musics.splashMusic, audio.currentMusic);
		Assert.True(title.myTween.enabled);
		Assert.True(Card(CharacterEnum.Mukai).isEnabled);

		// The picked card disables itself on the next step and the options button hides; 75 steps
		// later the tutorial load is under way with a black screen, paused controllers and the
		// first tutorial music.
		Click(CharacterEnum.Mukai);
		Engine.Step();
		Assert.False(Card(CharacterEnum.Mukai).isEnabled);
		Assert.False(title.optionsButton.activeSelf);
		Engine.Step(75);

		Assert.True(scr_PanelManager.Instance.IsBlackScreenOn);
		Assert.True(scr_UserInput.Instance.controllersPaused);
		Assert.Same(audio.tutorialMusics[0], audio.currentMusic);
		Assert.Null(Panel("3DCards_CharacterSelection"));
		Assert.Null(Panel("TitleScreen"));
		Assert.NotNull(Panel("StartTutoLoading"));
		AssertRanClean();
	}

	[Theory]
	[InlineData(true, buildTypeEnum.Full)]
	[InlineData(false, buildTypeEnum.Demo)]
	public void SkipAllOrADemoBuildGoesStraightToTheLobby(bool skipAll, buildTypeEnum build)
	{
		OpenTitle();
		// Either condition alone routes the pick to the Lobby scene with the picked character and
		// no music.
		scr_DevManager.Instance.skipAll = skipAll;
		scr_GameManager.Instance.buildType = build;

		Click(CharacterEnum.BigMo);
		Engine.Step(40);

		Assert.Null(LoF_AudioManager.Instance.currentMusic);
		Assert.Null(Panel("3DCards_CharacterSelection"));
		Assert.Null(Panel("TitleScreen"));
		Assert.Equal(CharacterEnum.BigMo, scr_GOList.Instance.currentCharacter);
		Assert.IsType<scr_Lobby>(scr_GameManager.Instance.currentGameState);
		Assert.Contains("Lobby", Engine.LoadedScenes);
		AssertRanClean();
	}

	[Fact]
	public void AfterTheTutorialAPickOpensCharacterSelectionAndASecondPickIsIgnored()
	{
		scr_Panel_TitleScreen title = OpenTitle();
		// With TutorialCompleted set, the pick opens CharacterSelection for Rasimov.
		scr_StatsManager.Instance.SetStat("TutorialCompleted", 1);
		Vector3 aeonScale = Card(CharacterEnum.Aeon).transform.localScale;

		Click(CharacterEnum.Rasimov);
		// The second card's onClick is run directly, past the enabled check, and must still be
		// ignored: Aeon's scale stays unchanged.
		EventDelegate.Execute(Card(CharacterEnum.Aeon).onClick);
		Engine.Step(35);

		UIPanel selection = Panel("CharacterSelection");
		Assert.Equal(CharacterEnum.Rasimov, selection.GetComponent<scr_Panel_CharacterSelection>().selectedCharacter);
		Assert.Equal(aeonScale, Card(CharacterEnum.Aeon).transform.localScale);
		// 35 steps in, the title is still tweening out; 35 more remove it while the same selection
		// panel stays.
		Assert.True(title.isTweening);
		Assert.NotNull(Panel("TitleScreen"));

		Engine.Step(35);
		Assert.Null(Panel("TitleScreen"));
		Assert.Same(selection, Panel("CharacterSelection"));
		AssertRanClean();
	}
}
