/*
 * Finds a character's background video record among backgrounds, through the Instance set in
 * Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class FateManager : MonoBehaviour
{
	public static FateManager Instance { get; private set; }
	// One background video record per character.
	public List<FateData> backgrounds;

	void Awake()
	{
		Instance = this;
	}

	public FateData GetCharacterBackground(CharacterEnum character)
	{
		// The first record for that character wins, and null is returned when there is none.
		return backgrounds.Find(b => b.character == character);
	}
}
