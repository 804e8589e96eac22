using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// No charges; the avatar has no charges in this fragment, so it runs as the plain modifier.
/// </summary>
public class scr_ModificatorNoCharge : scr_Modificator
{
}
