using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_ExtraCardDeck : MonoBehaviour
{
	public bool IsVisible()
	{
		return default;
	}

	public void DeckShowChanged(bool show)
	{
	}

	public void DeckShowInterest()
	{
	}
}
