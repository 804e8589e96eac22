using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// The character-selection screen; it opens on the character picked on the title screen.
/// </summary>
public class scr_Panel_CharacterSelection : MonoBehaviour
{
	public UILabel characterName;

	public CharacterEnum selectedCharacter { get; private set; }

	public void StartWith(CharacterEnum character)
	{
		selectedCharacter = character;
		characterName.text = Localization.Get("CharacterSelection_Name_" + character);
	}
}
