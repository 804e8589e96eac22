/*
 * Playable characters; the example program parses these names from its argument.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LoF
{
	public enum CharacterEnum
	{
		Aeon,
		BigMo,
		Mukai,
		Rasimov,
		All,
	}
}
