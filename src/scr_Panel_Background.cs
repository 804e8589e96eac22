using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// The background behind the menus; its sigil shows on the title and results screens.
/// </summary>
public class scr_Panel_Background : MonoBehaviour
{
	public GameObject sigil;

	public void SetSigil(bool show)
	{
		sigil.SetActive(show);
	}
}
