using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_MiscellaneousManager : MonoBehaviour
{
	public static scr_MiscellaneousManager Instance { get; private set; }
	// Light intensity of a completed room, per level (index levelIndex - 1).
	public float[] completedRoomLightIntensity = { 0.3f, 0.3f, 0.3f, 0.3f, 0.3f, 0.3f, 0.3f };

	void Awake()
	{
		Instance = this;
	}
}
