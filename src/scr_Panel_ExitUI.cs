using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// The exit UI of a finished room: its button brings the avatar back to the card table, where the
/// cards tutorial completes that room's card and ends its step.
/// </summary>
public class scr_Panel_ExitUI : MonoBehaviour
{
	public void Exit()
	{
		scr_Room room = scr_GOList.Instance.currentActiveRoom;
		room.ProcessLootOnRoomEnd();
		room.UnactivateEndbutton();
		room.gameObject.SetActive(false);
		scr_GameManager.Instance.currentGameState.currentLevelState = levelStateEnum.CardTable;
		if (scr_GameManager.Instance.inTutorial != InTutorialEnum.CardsTutorial)
			return;

		scr_TutorialManager.Instance.SetRoomCompleted(scr_ResourceManager.Instance.currentLevel.cardTable.cards.FindIndex(c => c.config == room.myConfig));
		scr_TutorialManager.Instance.CardTutorial_OnStepEnd();
	}
}
