using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// The avatar's charges do not run out during the fight.
/// </summary>
public class scr_ModificatorInfiniteCharge : scr_Modificator
{
	public override void Init(scr_Room room)
	{
		base.Init(room);
		scr_GOList.Instance.GetCurrentAvatarScript().infiniteCharge = true;
	}

	protected override void Stop()
	{
		scr_GOList.Instance.GetCurrentAvatarScript().infiniteCharge = false;
	}
}
