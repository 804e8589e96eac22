using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// Failed when the fight lasts longer than timeLimit seconds.
/// </summary>
public class scr_ChallengeTimer : scr_Challenge
{
	public float timeLimit = 60f;

	protected override void Tick()
	{
		if (Time.time - startTime > timeLimit)
		{
			Fail();
		}
	}
}
