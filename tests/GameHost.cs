using Boomlagoon.JSON;
using StandIn;
using UnityEngine;

// Plays the Unity player's part for the tests: an empty world with the first scene's managers.
static class GameHost
{
	public static GameObject Start()
	{
		Engine.Reset();
		GameObject managers = Object.Instantiate(Resources.Load("Managers")) as GameObject;
		Engine.Step();
		return managers;
	}

	// A save with the controls stage done and the card progress a former session saved: a character
	// picked on the title screen leads through the loading panel to the "Tutorial" scene (the host
	// instantiates what it holds), and from there to the lobby in cards-tutorial mode.
	public static scr_TutorialManager StartCardsTutorial(JSONObject saved)
	{
		Start();
		scr_SaveManager.instance.SetBool("ControlsTutorialCompleted", true);
		if (saved != null)
			scr_SaveManager.instance.SetJson("CardTutorial_CompletedRooms", saved);
		scr_PanelManager.Instance.AddPanel("TitleScreen");
		Engine.Step(3);
		UICamera.Notify(scr_PanelManager.Instance.GetPanel("3DCards_CharacterSelection").transform.Find("cards/Aeon").gameObject, "OnClick", null);
		while (!Engine.LoadedScenes.Contains("Tutorial"))
			Engine.Step();
		Object.Instantiate(Resources.Load("Tutorial"));
		return scr_TutorialManager.Instance;
	}
}
