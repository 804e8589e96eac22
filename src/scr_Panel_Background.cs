using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_Panel_Background : MonoBehaviour
{
	public void SetSigil(bool show)
	{
	}
}
