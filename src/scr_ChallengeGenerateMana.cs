using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// Won once the avatar has gathered manaToGenerate mana since its arrival.
/// </summary>
public class scr_ChallengeGenerateMana : scr_Challenge
{
	public int manaToGenerate = 50;
	int _StartMana;

	public override void Init(scr_Room room)
	{
		base.Init(room);
		_StartMana = scr_ResourceManager.Instance.GetResource(resourceType.Mana);
	}

	protected override void Tick()
	{
		if (scr_ResourceManager.Instance.GetResource(resourceType.Mana) - _StartMana >= manaToGenerate)
		{
			ended = true;
		}
	}
}
