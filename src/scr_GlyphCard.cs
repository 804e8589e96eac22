/*
 * Holds the scene references for one glyph card: key objects, animator and effect prefab.
 */
using UnityEngine;

public class scr_GlyphCard : MonoBehaviour
{

    public GameObject glyphKey;

    public Animator glyphAnimator;
    public GameObject fxPrefab1;
    public GameObject glyphKeyPosessed;
}
