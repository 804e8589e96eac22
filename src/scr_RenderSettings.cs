using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_RenderSettings : MonoBehaviour
{
	public static scr_RenderSettings Instance { get; private set; }
	public float lightRatioPC;

	void Awake()
	{
		Instance = this;
	}
}
