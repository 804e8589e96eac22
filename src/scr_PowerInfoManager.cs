using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_PowerInfoManager : MonoBehaviour
{
	public static scr_PowerInfoManager instance { get; private set; }
	public scr_PowerGroup attack = new scr_PowerGroup();
	public scr_MobilityGroup mobility = new scr_MobilityGroup();
	public scr_PassiveGroup passive = new scr_PassiveGroup();

	void Awake()
	{
		instance = this;
	}
}
