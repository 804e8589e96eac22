using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_WorldObject : MonoBehaviour
{
	protected virtual void Start()
	{
	}

	protected virtual void Update()
	{
	}
}
