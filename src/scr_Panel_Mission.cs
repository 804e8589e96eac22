using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_Panel_Mission : MonoBehaviour
{
	public void SetForPause()
	{
	}

	public void Initialize(scr_Mission mission)
	{
	}

	public void PopMesh(bool show)
	{
	}

	public bool ShouldFade()
	{
		return default;
	}

	public void PlayComplete()
	{
	}
}
