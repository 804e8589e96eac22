/*
 * Resource kinds that scr_Avatar reads and sets through scr_ResourceManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LoF
{
	public enum resourceType
	{
		Mana,
		Key,
		Power,
		Custom,
	}
}
