/*
 * An enemy's health, death and damage-over-time buffs. Enabled living enemies join the shared nmes
 * list, and they leave it on death or destruction. Buffs tick each frame until the enemy dies or
 * AvatarDied is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_NmeMain : MonoBehaviour
{
	public int health = 10;
	public bool Dead;
	public scr_NmeMovingParameters movingParameters = new scr_NmeMovingParameters();
	List<Nme_BuffItem_DoT> _Buffs = new List<Nme_BuffItem_DoT>();
	bool _AvatarDied;

	void OnEnable()
	{
		// A dead enemy stays out of the list, and the Contains check keeps a re-enabled enemy from
		// being listed twice.
		if (!Dead && !scr_GOList.Instance.nmes.Contains(this))
			scr_GOList.Instance.nmes.Add(this);
	}

	void OnDestroy()
	{
		LeaveList();
	}

	void Update()
	{
		// The loop runs backwards so RemoveAt on a finished buff skips none, and a buff's Tick
		// returning true ends it.
		for (int i = _Buffs.Count - 1; i >= 0 && !Dead && !_AvatarDied; i--)
		{
			if (_Buffs[i].Tick(this, Time.deltaTime))
				_Buffs.RemoveAt(i);
		}
	}

	public void ReceiveHit(HitData hit)
	{
		if (Dead)
			return;
		// Health floors at 0, so an enemy on 3 health hit for 5 drops to 0 and dies.
		health = Mathf.Max(0, health - hit.damage);
		if (health > 0)
			return;
		Dead = true;
		if (scr_GameManager.Instance.inTutorial == InTutorialEnum.ControlsTutorial)
			scr_TutorialManager.Instance.amountOfNmesKilledThisPhase++;
		LeaveList();
		gameObject.SetActive(false);
	}

	public Nme_BuffItem_DoT GetBuff(string buffName)
	{
		return _Buffs.Find(b => b.buffName == buffName);
	}

	// A buff replaces the one of the same name; the two flags change nothing here.
	public void AddBuff(Nme_BuffItem_DoT buff, bool flag1, bool flag2)
	{
		RemoveBuff(buff.buffName);
		_Buffs.Add(buff);
	}

	public void RemoveBuff(string buffName)
	{
		_Buffs.RemoveAll(b => b.buffName == buffName);
	}

	// The enemy stops acting (its buffs stop ticking).
	public void AvatarDied()
	{
		_AvatarDied = true;
	}

	void LeaveList()
	{
		if (scr_GOList.Instance != null)
			scr_GOList.Instance.nmes.Remove(this);
	}
}
