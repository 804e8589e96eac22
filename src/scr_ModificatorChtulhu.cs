using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// Chtulhu; its effect has no part in this fragment, so it runs as the plain modifier.
/// </summary>
public class scr_ModificatorChtulhu : scr_Modificator
{
}
