/*
 * Component of the Level panel that gives access to its HUD components.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_PanelLevel : MonoBehaviour
{
	public scr_HudComponents hudComponents;
}
