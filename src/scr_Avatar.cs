using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_Avatar : MonoBehaviour
{
	public Transform tr;
	public int glyphKey;
	public int keys;
	public int powers;
	public bool infiniteCharge;
	public scr_MobilityGroup mobility;
	public scr_PassiveGroup passive;
	public scr_PowerGroup attack;
	public scr_RelicGroup relics;
	public scr_TeleportParameters teleportParameters;
	public scr_AvatarAudioParameters audioParameters;
	public event System.Action onAvatarDie;
	public event System.Action onRoomArrival;

	public bool IsInCombat()
	{
		return default;
	}

	public bool ReceiveDamage(int amount, string source, object unknownRef, GameObject attacker)
	{
		return default;
	}

	public void PauseControls(bool pause, bool flag = false)
	{
	}

	public bool GetOnPauseControls()
	{
		return default;
	}

	public void ChangeAnimationState(avatarAnimationStateEnum state, bool flag)
	{
	}

	public void SetOnMoveEvent(bool enable)
	{
	}

	public void SetStartingResource()
	{
	}

	public void Resurrect()
	{
	}

	public void SetBuyOutToOffIn(float time)
	{
	}

	public void CancelTouchTarget()
	{
	}
}
