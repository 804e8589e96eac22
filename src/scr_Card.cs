using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_Card : MonoBehaviour
{
	public Transform tr;
	public scr_RoomConfig config;
	public Renderer recto;
	public Renderer verso;
	public GameObject greyMask;

	// Where the card lands in cardList when thrown.
	Vector3 _Slot;

	void Awake()
	{
		tr = transform;
	}

	// Called once the card is in cardList, before the table adds it to its cards.
	public void Init(scr_RoomConfig config)
	{
		this.config = config;
		scr_CardTable table = GetComponentInParent<scr_CardTable>();
		_Slot = table.GetCardSlot(table.cards.Count);
		tr.localRotation = Quaternion.identity;
		tr.localScale = Vector3.one;
		ProcessHidden();
	}

	// A hidden card is off the table; a face-down one shows its back.
	public void ProcessHidden()
	{
		gameObject.SetActive(!config.hidden);
		recto.enabled = config.faceUp;
		verso.enabled = config.faceDown;
	}

	// Flies from startPos to the card's slot at speed (cardList units per second).
	public IEnumerator ThrowCard(Vector3 startPos, float speed)
	{
		tr.position = startPos;
		Vector3 from = tr.localPosition;
		float length = Vector3.Distance(from, _Slot);
		for (float t = 0f; t < 1f; t += speed * Time.deltaTime / length)
		{
			tr.localPosition = Vector3.Lerp(from, _Slot, t);
			yield return null;
		}
		tr.localPosition = _Slot;
	}

	public void BecomeGrey()
	{
		greyMask.SetActive(true);
	}
}
