using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_Modificator
{
	public void PreInit(scr_Room room)
	{
	}

	public void Init(scr_Room room)
	{
	}

	public void Update()
	{
	}

	public void EndCombat()
	{
	}

	public void End()
	{
	}
}
