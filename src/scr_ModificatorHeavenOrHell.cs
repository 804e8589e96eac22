using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// Heaven or hell; its effect has no part in this fragment, so it runs as the plain modifier.
/// </summary>
public class scr_ModificatorHeavenOrHell : scr_Modificator
{
}
