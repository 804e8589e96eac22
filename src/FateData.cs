using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

// A character's video record: the index scr_VideoManager plays it by, and its name for saves and analytics.
public class FateData : MonoBehaviour
{
	public CharacterEnum character;
	public int videoIndex;
	public string uniqueName;
}
