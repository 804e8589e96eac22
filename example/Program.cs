// Plays the Unity player's part: starts the first scene's managers, opens the title screen, picks a
// character card as a user would and tells where the game went.
using System;
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using LoF;

static class Program
{
	static void Main(string[] args)
	{
		CharacterEnum character = args.Length > 0 ? (CharacterEnum)Enum.Parse(typeof(CharacterEnum), args[0], true) : CharacterEnum.Aeon;

		Engine.Reset();
		UnityEngine.Object.Instantiate(Resources.Load("Managers"));
		Engine.Step();
		scr_PanelManager panels = scr_PanelManager.Instance;
		panels.AddPanel("TitleScreen");
		Engine.Step(3);
		Print("Title screen open");

		GameObject card = panels.GetPanel("3DCards_CharacterSelection").transform.Find("cards/" + character).gameObject;
		Console.WriteLine("Clicking the " + character + " card");
		UICamera.Notify(card, "OnClick", null);

		// The transition ends when the title or the cards have gone; a few frames more let the next screen settle.
		for (int i = 0; i < 600 && panels.GetPanel("TitleScreen") && panels.GetPanel("3DCards_CharacterSelection"); i++)
			Engine.Step();
		Engine.Step(5);
		Print("After the pick");
	}

	static void Print(string title)
	{
		List<string> open = new List<string>();
		foreach (Transform panel in scr_PanelManager.Instance.uiRoot.transform)
			open.Add(panel.gameObject.activeSelf ? panel.name : panel.name + " (hidden)");
		UIPanel selection = scr_PanelManager.Instance.GetPanel("CharacterSelection");

		Console.WriteLine(title + ":");
		Console.WriteLine("  panels: " + string.Join(", ", open));
		Console.WriteLine("  game state: " + scr_GameManager.Instance.currentGameState.GetType().Name);
		Console.WriteLine("  character: " + scr_GOList.Instance.currentCharacter
			+ (selection ? " (character selection on " + selection.GetComponent<scr_Panel_CharacterSelection>().selectedCharacter + ")" : ""));
		Console.WriteLine("  music: " + Music());
		Console.WriteLine("  black screen: " + (scr_PanelManager.Instance.IsBlackScreenOn ? "on" : "off"));
	}

	static string Music()
	{
		LoF_AudioManager audio = LoF_AudioManager.Instance;
		if (audio.currentMusic == null)
			return "none";
		if (audio.currentMusic == audio.musics.splashMusic)
			return "splash music";
		int tutorial = audio.tutorialMusics.IndexOf(audio.currentMusic);
		return tutorial >= 0 ? "tutorial music " + tutorial : audio.currentMusic.eventPath;
	}
}
