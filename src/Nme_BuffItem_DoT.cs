using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class Nme_BuffItem_DoT
{
	public Nme_BuffItem_DoT(string buffName, HitData hit, float tick, float duration)
	{
	}
}
