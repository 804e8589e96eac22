/*
 * Base for traps; onlyInCombat lets subclasses disable themselves outside combat.
 */
using UnityEngine;

public class scr_Trap : MonoBehaviour
{
	public bool onlyInCombat = true;
}
