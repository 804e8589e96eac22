using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// A state of the game (title screen, lobby...); scr_GameManager holds the current one.
/// </summary>
public class scr_GameState : MonoBehaviour
{
	public levelStateEnum currentLevelState;

	public virtual void Enter()
	{
	}
}
