using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// Runs a room without a fight: the way out opens once the room is set, after the same 1.5 s that
/// scr_Room gives a special room entered again.
/// </summary>
public class scr_SpecialRoom_Manager : MonoBehaviour
{
	public void LoadData(scr_Room room)
	{
		room.Invoke("ActivateEndButton", 1.5f);
	}
}
