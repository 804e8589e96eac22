/*
 * Scene-wide instance, set in Awake, that holds the BehaveLikeIOS flag for other code to read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_PerformanceManager : MonoBehaviour
{
	public static scr_PerformanceManager instance { get; private set; }
	public bool BehaveLikeIOS;

	void Awake()
	{
		instance = this;
	}
}
