using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// Failed as soon as the avatar shadow walks.
/// </summary>
public class scr_ChallengeNoShadowWalk : scr_Challenge
{
	int _StartShadowWalks;

	public override void Init(scr_Room room)
	{
		base.Init(room);
		_StartShadowWalks = scr_UserInput.Instance.shadowWalkCount;
	}

	protected override void Tick()
	{
		if (scr_UserInput.Instance.shadowWalkCount > _StartShadowWalks)
		{
			Fail();
		}
	}
}
