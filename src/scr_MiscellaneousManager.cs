using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_MiscellaneousManager : MonoBehaviour
{
	public static scr_MiscellaneousManager Instance { get; private set; }
	public float[] completedRoomLightIntensity;

	void Awake()
	{
		Instance = this;
	}
}
