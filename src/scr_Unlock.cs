using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_Unlock : MonoBehaviour
{
	public string TypeName;
	public int selectedIndex;

	public void Process(bool flag)
	{
	}
}
