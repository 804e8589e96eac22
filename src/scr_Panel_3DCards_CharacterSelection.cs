using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// The character cards of the title screen. Each card is named after its character; clicking it
/// starts the game with that character through the title panel. Picking plays the card's effect.
/// </summary>
public class scr_Panel_3DCards_CharacterSelection : MonoBehaviour
{
	public List<UIButton> cards;

	void Awake()
	{
		foreach (UIButton card in cards)
		{
			CharacterEnum character = (CharacterEnum)Enum.Parse(typeof(CharacterEnum), card.name);
			EventDelegate.Add(card.onClick, () => Pick(character));
		}
	}

	void Pick(CharacterEnum character)
	{
		scr_PanelManager.Instance.GetPanel("TitleScreen").GetComponent<scr_Panel_TitleScreen>().StartGame(character);
	}

	public void SetActiveAllButtons(bool active)
	{
		foreach (UIButton card in cards)
			card.isEnabled = active;
	}

	public Coroutine StartSelectedFx(CharacterEnum character)
	{
		UITweener fx = cards.Find(c => c.name == character.ToString()).GetComponent<UITweener>();
		return StartCoroutine(PlayFx(fx));
	}

	IEnumerator PlayFx(UITweener fx)
	{
		fx.ResetToBeginning();
		fx.PlayForward();
		while (fx.enabled)
			yield return null;
	}
}
