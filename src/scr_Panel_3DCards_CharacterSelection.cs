using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_Panel_3DCards_CharacterSelection : MonoBehaviour
{
	public void SetActiveAllButtons(bool active)
	{
	}

	public Coroutine StartSelectedFx(CharacterEnum character)
	{
		return default;
	}
}
