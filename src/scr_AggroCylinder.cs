using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_AggroCylinder : MonoBehaviour
{
	public static int _CurrentActiveAggroAmount;
	public List<AggroedNME> nmeListToSpawn;

	public void SetIndex(int index, scr_TutorialManager manager)
	{
	}

	public void DestroyAggro()
	{
	}
}
