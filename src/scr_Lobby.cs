using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_Lobby : scr_GameState
{
	public Coroutine m_LobbyLoaded;
}
