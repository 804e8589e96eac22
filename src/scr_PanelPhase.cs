using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_PanelPhase : MonoBehaviour
{
	public void HideHelpButton()
	{
	}
}
