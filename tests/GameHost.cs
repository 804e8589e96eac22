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
}
