using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// A body left by a death; scr_GOList keeps them so they can be cleared.
/// </summary>
public class scr_Ragdoll : MonoBehaviour
{
	void Awake()
	{
		scr_GOList.Instance.ragdolls.Add(this);
	}
}
