using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// Icy floor: scr_Room hides the room's first decal for it; sliding has no part in this fragment.
/// </summary>
public class scr_ModificationIcyFloor : scr_Modificator
{
}
