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
	// Time left before the next card is thrown by Update; infinite while nothing is to be thrown.
	protected float _CardAnimTimer = Mathf.Infinity;
	public bool arrayBuilt;
	public bool DelayStuff;
	public int cardsYetUnlocked { get { return cardsToUnlock.Count; } }
	public scr_ExtraCardDeck extraCardDeck;
	public float cardScale = 1f;
	public Vector2 cardSpacing = new Vector2(1.2f, 1.6f);

	int _RowNb = 1;
	int _NextCard;

	// Builds a card per room config of the current level, then deals them all, one every delayBetweenCardThrow
	// once the shuffle is over.
	public virtual void Init(int rowNb)
	{
		shuffler.SetActive(true);
		shuffler.BroadcastMessage("StartShuffle");
		SetCardScale(rowNb);
		cards = new List<scr_Card>();
		cardsToUnlock = new List<scr_Card>();
		arrayBuilt = false;
		DelayStuff = true;
		_NextCard = 0;
		scr_Level level = scr_ResourceManager.Instance.currentLevel;
		level.cardTable = this;
		foreach (scr_RoomConfig config in level.roomConfigList)
		{
			GameObject go = Instantiate(emptyCard, cardList.transform.position, Quaternion.identity) as GameObject;
			scr_Card card = go.GetComponent<scr_Card>();
			card.tr.parent = cardList.transform;
			card.Init(config);
			cards.Add(card);
		}
		scr_CardPowerManager.instance.ConfigureForNewLevel(this);
		_CardAnimTimer = cards.Count > 0 ? delayShuffle : Mathf.Infinity;
	}

	void Update()
	{
		_CardAnimTimer -= Time.deltaTime;
		if (_CardAnimTimer > 0f)
		{
			return;
		}
		scr_Card card = cards[_NextCard++];
		card.ProcessHidden();
		StartCoroutine(card.ThrowCard(throwingCardStartPos.transform.position, cardThrownSpeed));
		_CardAnimTimer = delayBetweenCardThrow;
		if (_NextCard == cards.Count)
		{
			_CardAnimTimer = Mathf.Infinity;
			scr_PanelManager.Instance.onEnteringTable = false;
			arrayBuilt = true;
			DelayStuff = false;
		}
	}

	// More rows make smaller cards, so that the table keeps its size.
	public void SetCardScale(int rowNb)
	{
		_RowNb = Mathf.Max(1, rowNb);
		cardList.transform.localScale = Vector3.one * (cardScale / _RowNb);
	}

	// Place of the card of that index in cardList, filling columns of rowNb cards.
	public Vector3 GetCardSlot(int index)
	{
		return new Vector3(index / _RowNb * cardSpacing.x, 0f, -(index % _RowNb) * cardSpacing.y);
	}

	public void AddCardToUnlock(int cardIndex)
	{
		cardsToUnlock.Add(cards[cardIndex]);
	}

	// Puts the queued cards on the table face up, one every delayBetweenCardThrow (all at once if instant).
	public void UnlockCards(bool instant)
	{
		StartCoroutine(UnlockCardsCo(instant));
	}

	IEnumerator UnlockCardsCo(bool instant)
	{
		while (cardsToUnlock.Count > 0)
		{
			if (!instant)
			{
				yield return new WaitForSeconds(delayBetweenCardThrow);
			}
			scr_Card card = cardsToUnlock[0];
			card.config.hidden = false;
			card.config.locked = false;
			card.config.faceDown = false;
			card.ProcessHidden();
			cardsToUnlock.RemoveAt(0);
		}
	}
}
