using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// Golden enemies; gold drops have no part in this fragment, so it runs as the plain modifier.
/// </summary>
public class scr_ModificatorGolden : scr_Modificator
{
}
