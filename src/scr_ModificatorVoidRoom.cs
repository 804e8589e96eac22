using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// Void room; its effect has no part in this fragment, so it runs as the plain modifier.
/// </summary>
public class scr_ModificatorVoidRoom : scr_Modificator
{
}
