using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_AggroPanel : MonoBehaviour
{
	public void SetAggroInfo(int count)
	{
	}

	public void HideAggroInfo()
	{
	}
}
