using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// Enemies steal resources; their attacks have no part in this fragment, so it runs as the plain modifier.
/// </summary>
public class scr_ModificatorResourceSteal : scr_Modificator
{
}
