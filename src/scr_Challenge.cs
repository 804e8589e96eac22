using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_Challenge
{
	public bool ended;

	public void Init(scr_Room room)
	{
	}

	public void Update()
	{
	}

	public void EndRoom()
	{
	}
}
