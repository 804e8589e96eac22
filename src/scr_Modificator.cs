using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// A room modifier: PreInit when the room's enemies are loaded, Init on the avatar's arrival, then
/// ticked by its room until the fight ends (EndCombat); End when the room is left. Each kind undoes
/// its effect in Stop, which EndCombat runs once after Init (End runs it too for a room left before
/// its fight ended).
/// </summary>
public class scr_Modificator
{
	protected bool started;

	public virtual void PreInit(scr_Room room)
	{
	}

	public virtual void Init(scr_Room room)
	{
		started = true;
	}

	public virtual void Update()
	{
	}

	public void EndCombat()
	{
		if (started)
		{
			started = false;
			Stop();
		}
	}

	protected virtual void Stop()
	{
	}

	public void End()
	{
		EndCombat();
	}
}
