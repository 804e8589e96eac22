using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_EnemyManager : MonoBehaviour
{
	public event System.Action InitCompleted;
	public bool enemyWaveLaunched;

	public void LoadData(scr_Room room)
	{
	}

	public void ForceEnd()
	{
	}
}
