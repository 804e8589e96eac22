using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_RenderSettings : MonoBehaviour
{
	public static scr_RenderSettings Instance { get; private set; }
	public float lightRatioPC = 1f;

	void Awake()
	{
		Instance = this;
	}
}
