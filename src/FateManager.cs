using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class FateManager : MonoBehaviour
{
	public static FateManager Instance { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	public FateData GetCharacterBackground(CharacterEnum character)
	{
		return default;
	}
}
