using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// Shadow walking fails it; the avatar has no shadow walk in this fragment, so it is won with the
/// room's fight.
/// </summary>
public class scr_ChallengeNoShadowWalk : scr_Challenge
{
}
