using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// Wind pushing the avatar; movement has no part in this fragment, so it runs as the plain modifier.
/// </summary>
public class scr_ModificatorWind : scr_Modificator
{
}
