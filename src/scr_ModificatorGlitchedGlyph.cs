using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// Glitched glyphs; glyph use has no part in this fragment, so it runs as the plain modifier.
/// </summary>
public class scr_ModificatorGlitchedGlyph : scr_Modificator
{
}
