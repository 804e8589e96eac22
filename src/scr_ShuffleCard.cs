/*
 * Holds the front and back renderers of one card in the shuffle animation.
 */
using UnityEngine;

public class scr_ShuffleCard : MonoBehaviour
{
    public Renderer recto;
    public Renderer verso;
}
