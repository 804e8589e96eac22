using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// A secret room's challenge. It is created before the avatar arrives and ticked by its room from
/// then on, but acts only from Init (the arrival). It ends when it is won or failed, or with the
/// room's fight (EndRoom), which wins it unless it failed before; an end in Update ends the room.
/// </summary>
public class scr_Challenge
{
	public bool ended;
	public bool failed;
	protected scr_Room room;
	protected float startTime;

	public virtual void Init(scr_Room room)
	{
		this.room = room;
		startTime = Time.time;
	}

	public void Update()
	{
		if (room != null)
		{
			Tick();
		}
	}

	protected virtual void Tick()
	{
	}

	public void EndRoom()
	{
		ended = true;
	}

	protected void Fail()
	{
		failed = true;
		ended = true;
	}
}
