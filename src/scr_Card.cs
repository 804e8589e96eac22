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

	// NGUI's click: an enterable card takes the avatar into its room, where the cards tutorial
	// starts that card's lesson; once the tutorial counts them, a click on another is a misclick.
	void OnClick()
	{
		scr_TutorialManager tuto = scr_TutorialManager.Instance;
		bool cardsTutorial = scr_GameManager.Instance.inTutorial == InTutorialEnum.CardsTutorial;
		if (!config.enterable)
		{
			if (cardsTutorial && tuto.CanCountFalseClick())
				tuto.AddFalseClick();
			return;
		}

		scr_Room room = scr_GOList.Instance.rooms.Find(r => r.myConfig == config);
		scr_Avatar avatar = scr_GOList.Instance.GetCurrentAvatarScript();
		scr_GameManager.Instance.currentGameState.currentLevelState = levelStateEnum.UnderworldLevel;
		scr_GOList.Instance.currentActiveRoom = room;
		room.gameObject.SetActive(true);
		room.InitManager();
		avatar.tr.position = room.GetComponentInChildren<wrp_SpawnPoint>().transform.position;
		avatar.ArriveInRoom();
		if (!cardsTutorial)
			return;

		tuto.HideFailsafePanels();
		int card = GetComponentInParent<scr_CardTable>().cards.IndexOf(this);
		if (card == 0)
			tuto.PopCardsTutorial_FirstRoomPanel();
		else if (card == 4)
		{
			tuto.PopCardsTutorial_BossRoomPanel();
			tuto.StartCoroutine(ShowBossRoomPanelCo(tuto));
		}
		else if (card == 3)
			tuto.SpawnLastHitManager();
		if (config.roomType == roomTypeEnum.Shop)
			tuto.m_WentInShop = true;
	}

	// Card 4's lesson panel, over the pause that PopCardsTutorial_BossRoomPanel sets while that lesson
	// is not done; its Continue ends the pause.
	static IEnumerator ShowBossRoomPanelCo(scr_TutorialManager tuto)
	{
		if (tuto.lastRoomTutoAlreadyCompleted || tuto.getTutoRoomCompleted[4])
			yield break;

		while (Time.timeScale > 0f)
			yield return null;

		scr_PanelManager.Instance.AddPanel("CardsTuto_BossRoom", scr_PanelManager.Instance.GetOrAddPanel("Tuto").gameObject);
	}

	public void BecomeGrey()
	{
		greyMask.SetActive(true);
	}
}
