using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_PowerInfoManager : MonoBehaviour
{
	public static scr_PowerInfoManager instance { get; private set; }
	public scr_PowerGroup attack;
	public scr_PowerGroup mobility;
	public scr_PassiveGroup passive;

	void Awake()
	{
		instance = this;
	}
}
