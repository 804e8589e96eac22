/*
 * Groups HUD object references into one serializable block edited in the Inspector; mana, key and
 * power each take a list of several objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

[System.Serializable]
public class scr_HudComponents
{
	public GameObject pauseButton;
	public GameObject characterHead;
	public GameObject topleftGameObject;
	public GameObject bracketGameObject;
	public GameObject lifeBarRoot;
	public GameObject glyphRelated;
	public GameObject mobilityRelated;
	public GameObject talentMenButton;
	public List<GameObject> desactivateInTutorial;
	public List<GameObject> resourcesMana;
	public List<GameObject> resourcesKey;
	public List<GameObject> resourcesPower;
}
