using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class TalentTreeManager : MonoBehaviour
{
	public static TalentTreeManager Instance { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	public void Init()
	{
	}
}
