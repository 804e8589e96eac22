using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// Failed as soon as the avatar loses health.
/// </summary>
public class scr_ChallengeNoDamage : scr_Challenge
{
	int _StartHealth;

	public override void Init(scr_Room room)
	{
		base.Init(room);
		_StartHealth = scr_GOList.Instance.GetCurrentAvatarScript().health;
	}

	protected override void Tick()
	{
		if (scr_GOList.Instance.GetCurrentAvatarScript().health < _StartHealth)
		{
			Fail();
		}
	}
}
