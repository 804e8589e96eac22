/*
 * Which tutorial is running, if any; NotInTutorial is the default zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LoF
{
	public enum InTutorialEnum
	{
		NotInTutorial,
		FirstIntroTutorial,
		ControlsTutorial,
		CardsTutorial,
	}
}
