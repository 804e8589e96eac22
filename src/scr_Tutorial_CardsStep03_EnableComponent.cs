using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_Tutorial_CardsStep03_EnableComponent : MonoBehaviour
{
	public void ReInit()
	{
	}
}
