using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_Panel_CharacterSelection : MonoBehaviour
{
	public void StartWith(CharacterEnum character)
	{
	}
}
