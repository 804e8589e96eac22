using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_Unlock : MonoBehaviour
{
	public string TypeName;
	public int selectedIndex;

	// Records the unlock (or takes it back) as the save flag "Unlock_<TypeName>_<selectedIndex>";
	// a Difficulty unlock also opens that difficulty for the current character.
	public void Process(bool unlock)
	{
		scr_SaveManager.instance.SetBool("Unlock_" + TypeName + "_" + selectedIndex, unlock);

		if (unlock && TypeName == "Difficulty")
			scr_GameManager.Instance.UnlockDifficulty(selectedIndex, scr_GOList.Instance.currentCharacter);
	}
}
