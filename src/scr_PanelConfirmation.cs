/*
 * References to a confirmation panel's text label and its yes and no buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_PanelConfirmation : MonoBehaviour
{
	public UILabel label;
	public UIButton buttonYes;
	public UIButton buttonNo;
}
