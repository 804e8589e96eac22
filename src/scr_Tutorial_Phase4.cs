using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// The glyph phase: the helper hands show the next move (draw glyph A, tap, draw glyph B, tap) as
/// glyphs are cast; at its end the support breaks and the second collider set takes over.
/// </summary>
public class scr_Tutorial_Phase4 : scr_Tutorial_PhaseBase
{
	public List<scr_NmeMain> nmeList;
	int _HandsStep;

	public override void StartPhase()
	{
		_HandsStep = 0;
		base.StartPhase();
	}

	public override void UpdatePhase()
	{
		int t_Step = Mathf.Min(Manager.amountOfGlyphShootedThisPhase, 3) + 1;
		if (t_Step != _HandsStep)
		{
			_HandsStep = t_Step;
			if (t_Step == 1)
				Manager.HelpingHands_GlyphFXActivation_Step01();
			else if (t_Step == 2)
				Manager.HelpingHands_GlyphFXActivation_Step02();
			else if (t_Step == 3)
				Manager.HelpingHands_GlyphFXActivation_Step03();
			else
				Manager.HelpingHands_GlyphFXActivation_Step04();
		}

		base.UpdatePhase();
	}

	public override void EndPhase()
	{
		base.EndPhase();
		Manager.HelpingHands_GlyphFXActivation(false);
		Manager.phase4FullSupport.SetActive(false);
		Manager.phase4BreakedSupport.SetActive(true);
		Manager.SwitchCollider(true);
	}
}
