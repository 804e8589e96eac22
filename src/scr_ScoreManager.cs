using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_ScoreManager : MonoBehaviour
{
	public static scr_ScoreManager instance { get; private set; }
	public float CurrentPoint;
	public float HighPoint;
	public bool isNewHighScore;

	void Awake()
	{
		instance = this;
	}
}
