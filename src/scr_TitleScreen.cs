using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_TitleScreen : scr_GameState
{
	public static void GoToLobby(bool flag)
	{
	}

	public static void GotoTutorial()
	{
	}
}
