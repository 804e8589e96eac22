using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_CardTable : MonoBehaviour
{
	public GameObject shuffler;
	public GameObject emptyCard;
	public GameObject cardList;
	public GameObject throwingCardStartPos;
	public float delayShuffle;
	public float cardThrownSpeed;
	public float delayBetweenCardThrow;
	public List<scr_Card> cards;
	public List<scr_Card> cardsToUnlock;
	public float _CardAnimTimer;
	public bool arrayBuilt;
	public bool DelayStuff;
	public int cardsYetUnlocked { get { return cardsToUnlock.Count; } }
	public scr_ExtraCardDeck extraCardDeck;

	public virtual void Init(int rowNb)
	{
	}

	public void SetCardScale(int rowNb)
	{
	}

	public void AddCardToUnlock(int cardIndex)
	{
	}

	public void UnlockCards(bool flag)
	{
	}
}
