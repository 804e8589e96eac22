using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class ControlsPrefManager : MonoBehaviour
{
	public static ControlsPrefManager Instance { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	public void ResetControlsValue()
	{
	}

	public void TryLoadDataValue()
	{
	}
}
