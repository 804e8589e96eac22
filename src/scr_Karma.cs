/*
 * Serializable holder of a single public integer, _MaxLevelCompletion.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

[System.Serializable]
public class scr_Karma
{
	public int _MaxLevelCompletion;
}
