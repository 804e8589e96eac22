/*
 * Difficulty levels with explicit values from zero to two.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public enum Difficulty
{
	NoobMode = 0,
	NormalMode = 1,
	HardcoreMode = 2,
}
