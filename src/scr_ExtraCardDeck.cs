/*
 * Keeps the deck's shown flag in step with the animator's Show boolean and can raise its Interest
 * boolean.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_ExtraCardDeck : MonoBehaviour
{
	public Animator animator;
	public bool shown = true;

	public bool IsVisible()
	{
		return shown && gameObject.activeInHierarchy;
	}

	public void DeckShowChanged(bool show)
	{
		shown = show;
		animator.SetBool("Show", show);
	}

	public void DeckShowInterest()
	{
		// Only ever sets Interest to true; nothing in this class clears it.
		animator.SetBool("Interest", true);
	}
}
