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

	// The way into the lobby in cards-tutorial mode at the controls tutorial's end, with the progress
	// a former session saved; the lobby is entered over the next frames.
	public static scr_TutorialManager StartCardsTutorial(JSONObject saved)
	{
		Start();
		if (saved != null)
			scr_SaveManager.instance.SetJson("CardTutorial_CompletedRooms", saved);
		Object.Instantiate(Resources.Load("Tutorial"));
		scr_TutorialManager manager = scr_TutorialManager.Instance;
		manager.SetSkipToCardTuto();
		Engine.Step();
		manager.StartGameInCardsTutorialMode();
		return manager;
	}
}
