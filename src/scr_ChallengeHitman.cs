using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// The room's first enemy alive at the arrival is the target: killing it wins the challenge.
/// </summary>
public class scr_ChallengeHitman : scr_Challenge
{
	scr_NmeMain _Target;

	public override void Init(scr_Room room)
	{
		base.Init(room);
		_Target = room.GetComponentInChildren<scr_NmeMain>();
	}

	protected override void Tick()
	{
		if (!_Target || _Target.Dead)
		{
			ended = true;
		}
	}
}
