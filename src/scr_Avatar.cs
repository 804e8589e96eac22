using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_Avatar : MonoBehaviour
{
	public Transform tr;
	public int glyphKey;
	public bool infiniteCharge;
	public int maxHealth = 100;
	public int health;
	public bool dead;
	// A protection: no damage is taken while it is on (SetBuyOutToOffIn switches it off).
	public bool buyOut;
	// A point the player touched for the avatar to go to (set by touch input, outside this fragment).
	public bool hasTouchTarget;
	public bool onMoveEvent;
	public int startingMana;
	public int startingKeys;
	public int startingPowers;
	public scr_RelicGroup relics = new scr_RelicGroup();
	public scr_TeleportParameters teleportParameters = new scr_TeleportParameters();
	public scr_AvatarAudioParameters audioParameters = new scr_AvatarAudioParameters();
	public event System.Action onAvatarDie;
	public event System.Action onRoomArrival;
	public avatarAnimationStateEnum animationState { get; private set; }
	bool _ControlsPaused;

	// The Key and Power resources of the resource manager.
	public int keys { get { return scr_ResourceManager.Instance.GetResource(resourceType.Key); } set { SetResource(resourceType.Key, value); } }
	public int powers { get { return scr_ResourceManager.Instance.GetResource(resourceType.Power); } set { SetResource(resourceType.Power, value); } }

	// The power groups are the power info manager's.
	public scr_MobilityGroup mobility { get { return scr_PowerInfoManager.instance.mobility; } }
	public scr_PassiveGroup passive { get { return scr_PowerInfoManager.instance.passive; } }
	public scr_PowerGroup attack { get { return scr_PowerInfoManager.instance.attack; } }

	void Awake()
	{
		tr = transform;
		health = maxHealth;
	}

	public bool IsInCombat()
	{
		scr_Room room = scr_GOList.Instance.currentActiveRoom;
		return room != null && room.IsInCombat();
	}

	public bool ReceiveDamage(int amount, string source, HitData hit, GameObject attacker)
	{
		if (dead || buyOut)
			return false;
		health = Mathf.Max(0, health - amount);
		if (health == 0)
		{
			dead = true;
			if (onAvatarDie != null)
				onAvatarDie();
		}
		return true;
	}

	public void Resurrect()
	{
		health = maxHealth;
		dead = false;
	}

	// The second flag (false at every call in this fragment) changes nothing here.
	public void PauseControls(bool pause, bool flag = false)
	{
		_ControlsPaused = pause;
	}

	public bool GetOnPauseControls()
	{
		return _ControlsPaused;
	}

	// No animator here: the state is kept; the flag changes nothing.
	public void ChangeAnimationState(avatarAnimationStateEnum state, bool flag)
	{
		animationState = state;
	}

	public void SetOnMoveEvent(bool enable)
	{
		onMoveEvent = enable;
	}

	public void CancelTouchTarget()
	{
		hasTouchTarget = false;
	}

	public void SetBuyOutToOffIn(float time)
	{
		CancelInvoke();
		if (time > 0)
			Invoke("BuyOutOff", time);
		else
			BuyOutOff();
	}

	void BuyOutOff()
	{
		buyOut = false;
	}

	public void SetStartingResource()
	{
		SetResource(resourceType.Mana, startingMana);
		SetResource(resourceType.Key, startingKeys);
		SetResource(resourceType.Power, startingPowers);
	}

	// Raised when the avatar arrives in a room (by the room transition, outside this fragment).
	public void ArriveInRoom()
	{
		if (onRoomArrival != null)
			onRoomArrival();
	}

	void SetResource(resourceType type, int value)
	{
		scr_ResourceManager.Instance.SetResourceChanges(type, value - scr_ResourceManager.Instance.GetResource(type), new Vector2(), false);
	}
}
