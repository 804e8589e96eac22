using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_NmeMain : MonoBehaviour
{
	public bool Dead;
	public scr_NmeMovingParameters movingParameters;

	public object GetBuff(string buffName)
	{
		return default;
	}

	public void AddBuff(Nme_BuffItem_DoT buff, bool flag1, bool flag2)
	{
	}

	public void RemoveBuff(string buffName)
	{
	}

	public void AvatarDied()
	{
	}
}
