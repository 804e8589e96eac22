/*
 * Hurts the avatar every frame it stands on the trap and gives nme objects on it a "SpikeTrap"
 * damage-over-time buff after delayBeforeNmeDamage. Trigger callbacks keep _PlayerOnTrap and
 * _CurrentNmeMainList current. AddNmeDelayed counts an nme in _ActualNmesOnTrap and buffs it only
 * if it is still listed after the delay. Update prunes the list, restores missing buffs, damages
 * the avatar and drives the FX and animator from occupancy. Avatar death or leaving combat freezes
 * the trap until OnEnable.
 */
using System.Collections;
using LoF;
using UnityEngine;
using System.Collections.Generic;

public class scr_SpikeTrap : scr_Trap
{
	public int amountDamageDealedToNme;
	public int amountDamageDealedToAvatar;
	public float tickDamageForDoT;
	public string attackAnimationName;
	public bool affectFlying = false;
	public bool startSfxByTrigger;
	public bool endSfxByTrigger;
	public LoF_AudioItem onEventSFX;
	public LoF_AudioItem onEndSFX;
	private Transform tr;
	private Animator _MyAnimator;
	private bool _TrapDisabled;
	private bool _PlayerOnTrap;
	private List<scr_NmeMain> _CurrentNmeMainList = new List<scr_NmeMain>();
	/// <summary>
	/// Starts above minimumActiveTime so the trap is not active at start.
	/// </summary>
	private float _ActiveTimer = 100f;
	/// <summary>
	/// Counts only nmes whose delay has finished; listed nmes still in their delay are not
	/// included.
	/// </summary>
	private int _ActualNmesOnTrap;
	/// <summary>
	/// Nmes on this trap still within their delay; OnDisable replaces it.
	/// </summary>
	private List<scr_NmeMain> _DelayedNmeList = new List<scr_NmeMain>();
	private bool NmeOnTrap
	{
		get
		{
			return (_ActualNmesOnTrap > 0);
		}
	}
	
	public GameObject idleFX;
	public GameObject impactFX;
	public GameObject activeFX;
	/// <summary>
	/// Chooses between toggling the scene object activeFX and pooling activeFXPrefab in SetFXState.
	/// </summary>
	public bool convertedToPrefab = false;

	public GameObject activeFXPrefab;
	public Transform activeFXParent;
	GameObject _ActiveFX;

	public float minimumActiveTime = 1;
	public float movementSpeedModifier = 1;
	public float delayBeforeNmeDamage = 0.4f;
	
	void Awake()
	{
		tr = transform;
		_MyAnimator = GetComponent<Animator>();
	}
	void OnEnable()
	{
		if (scr_GameManager.Instance == null)
		{
			return;
		}
		
		_TrapDisabled = false;
		
		if (_MyAnimator != null)
		{
			_MyAnimator.speed = 1f;
		}
		
		if (idleFX != null)
		{
			idleFX.SetActive(true);
		}
		
		scr_GOList.Instance.GetCurrentAvatarScript().onAvatarDie += AvatarDie;
	}
	void OnDisable()
	{
		if (scr_GameManager.Instance == null)
		{
			return;
		}
		
		scr_GOList.Instance.GetCurrentAvatarScript().onAvatarDie -= AvatarDie;
		
		_CurrentNmeMainList = new List<scr_NmeMain>();
		_DelayedNmeList = new List<scr_NmeMain>();
		
		_PlayerOnTrap = false;

		LoF_AudioUtilities.StopSFX(onEventSFX, false);
	}
	void AvatarDie()
	{
		if (_MyAnimator != null)
		{
			_MyAnimator.SetBool(attackAnimationName, false);
		}
		
		_TrapDisabled = true;
		
		if (idleFX != null)
		{
			idleFX.SetActive(false);
		}
		
		if (_MyAnimator != null)
		{
			// Freezes the animator; OnEnable restores speed 1.
			_MyAnimator.speed = 0;
		}

		LoF_AudioUtilities.StopSFX(onEventSFX, false);
		
		StartCoroutine(AvatarDieCo());
	}
	IEnumerator AvatarDieCo()
	{
		yield return new WaitForSeconds(0.1f);
		
		if (_MyAnimator != null)
		{
			_MyAnimator.SetBool(attackAnimationName, false);
		}
	}
	void Update()
	{
		if (_TrapDisabled) return;

		if (onlyInCombat)
		{
			if (!scr_GOList.Instance.GetCurrentAvatarScript().IsInCombat())
			{
				// Leaving combat reuses the death path and turns the FX off until the trap is
				// re-enabled.
				AvatarDie();
				SetFXState(false);
				return;
			}
		}
		
		_ActiveTimer += Time.deltaTime;
		
		// Walks backwards so removals do not skip entries. A past-delay nme that has lost its buff
		// gets a new one on the next frame.
		for (int i = _CurrentNmeMainList.Count-1; i >= 0; --i)
		{
			if (_CurrentNmeMainList[i] == null || _CurrentNmeMainList[i].Equals(null))
			{
				_CurrentNmeMainList.RemoveAt(i);
			}
			else if (_CurrentNmeMainList[i].Dead)
			{
				RemoveNmeFromList(_CurrentNmeMainList[i]);
			}
			else if (_CurrentNmeMainList[i].GetBuff("SpikeTrap") == null)
			{
				if (!_DelayedNmeList.Contains(_CurrentNmeMainList[i]))
					AddBuff(_CurrentNmeMainList[i]);
			}
		}
		
		// Clamps the counter down after entries were dropped with RemoveAt, which does not
		// decrement it. Example: count 2, one destroyed entry dropped, list size 1 gives count 1.
		if (_CurrentNmeMainList.Count <= _ActualNmesOnTrap)
		{
			_ActualNmesOnTrap = _CurrentNmeMainList.Count;
		}
		
		if (_PlayerOnTrap)
		{
			scr_Avatar avaScr = scr_GOList.Instance.GetCurrentAvatarScript();
			
			// Called every frame the avatar is on the trap; impact FX appears only when the call
			// returns true.
			bool receivedDamage = avaScr.ReceiveDamage(amountDamageDealedToAvatar, "Trap", null, gameObject);
			
			if (receivedDamage)
			{
				if (impactFX)
				{
					Vector3 impactDirection = scr_GOList.Instance.GetCurrentAvatarScript().transform.position - transform.position;
					float impactDistance = impactDirection.magnitude;
					impactDirection /= impactDistance;
					// Places the impact 0.3 units short of the avatar on the line from the trap
					// centre, never past the centre. Example: at 2 units away it lands 1.7 units
					// out.
					Vector3 impactPoint = transform.position + impactDirection * Mathf.Max(0, impactDistance - 0.3f);
					scr_Pooler.instance.InstantiateFXFromPool(impactFX, impactPoint, Quaternion.identity, tr.parent, 0.5f);
				}
			}
		}
		
		bool somethingInTrap = (_PlayerOnTrap || NmeOnTrap || _ActiveTimer < minimumActiveTime);
		SetFXState(somethingInTrap);
		
		if (_MyAnimator != null)
		{
			_MyAnimator.SetBool(attackAnimationName, somethingInTrap);
		}
	}

	/// <summary>
	/// Scene mode only toggles activeFX and stops the event sound while it is off; pooled mode
	/// spawns or returns one instance, playing the end sound on return when endSfxByTrigger is set.
	/// </summary>
	void SetFXState(bool somethingInTrap)
	{
		if (!convertedToPrefab && activeFX)
		{
			if (activeFX && activeFX.activeSelf != somethingInTrap)
			{
				activeFX.SetActive(somethingInTrap);
			}

			if (!activeFX.activeSelf)
			{
				LoF_AudioUtilities.StopSFX(onEventSFX, false);
			}
		}
		else if (activeFXPrefab != null)
		{
			if (_ActiveFX && !somethingInTrap)
			{	
				_ActiveFX.SetActive(false);
				scr_Pooler.instance.ReturnFXToPool(_ActiveFX);
				_ActiveFX = null;
				if (endSfxByTrigger)
				{
					LoF_AudioUtilities.StopSFX(onEventSFX, false);
					LoF_AudioUtilities.PlaySFX(onEndSFX, false);
				}
			}
			else if (somethingInTrap && !_ActiveFX)
			{
				_ActiveFX = scr_Pooler.instance.InstantiateFXFromPool(activeFXPrefab, activeFXParent.position, activeFXParent.rotation, activeFXParent);
				_ActiveFX.SetActive(true);
			}
		}
	}

	void OnTriggerEnter(Collider hit)
	{
		if (_TrapDisabled) return;
		if (hit.isTrigger) return;
		// Plays for any non-trigger collider before tag filtering.
		if (startSfxByTrigger) LoF_AudioUtilities.PlaySFX(onEventSFX, false);
		
		switch (hit.tag)
		{
		case ("Player"):
			if (!affectFlying && scr_GOList.Instance.GetCurrentAvatarScript().passive.levitation.IsActive)
			{
				return;
			}

			_PlayerOnTrap = true;
			_ActiveTimer = 0;
			break;
		case ("nme"):
			scr_NmeMain nmeScr = hit.GetComponentInParent<scr_NmeMain>();
			if (nmeScr == null) return;

			if (!affectFlying && nmeScr.movingParameters.movementType == nmeMovementTypeEnum.Flying)
			{
				return;
			}
			
			AddNmeToList(nmeScr);
			_ActiveTimer = 0;
			break;
		}
	}
	void OnTriggerExit(Collider hit)
	{
		if (_TrapDisabled) return;
		if (hit.isTrigger) return;

		switch (hit.tag)
		{
		case ("Player"):
			_PlayerOnTrap = false;
			break;
		case ("nme"):
			scr_NmeMain nmeScr = hit.GetComponentInParent<scr_NmeMain>();
			if (nmeScr == null) return;

			if (!affectFlying && nmeScr.movingParameters.movementType == nmeMovementTypeEnum.Flying)
			{
				return;
			}

			RemoveNmeFromList(nmeScr);
			break;
		}
	}
	void AddNmeToList(scr_NmeMain nmeScr)
	{
		if (_CurrentNmeMainList.Contains(nmeScr))
		{
			return;
		}
		
		_CurrentNmeMainList.Add(nmeScr);

		// Each new entry starts its own delay coroutine.
		StartCoroutine(AddNmeDelayed(nmeScr));
	}
	public void RemoveNmeFromList(scr_NmeMain nmeScr)
	{
		if (!_CurrentNmeMainList.Contains(nmeScr))
		{
			return;
		}

		// Nmes still in their delay were never counted, so they are not subtracted.
		if (!_DelayedNmeList.Contains(nmeScr))
			_ActualNmesOnTrap -= 1;

		nmeScr.RemoveBuff("SpikeTrap");
		_CurrentNmeMainList.Remove(nmeScr);
	}

	IEnumerator AddNmeDelayed(scr_NmeMain nmeScr)
	{
		if (delayBeforeNmeDamage > 0)
		{
			_DelayedNmeList.Add(nmeScr);

			yield return new WaitForSeconds(delayBeforeNmeDamage);

			if (_DelayedNmeList.Contains(nmeScr)) _DelayedNmeList.Remove(nmeScr);

			// An nme that left during the delay is neither counted nor buffed.
			if (!_CurrentNmeMainList.Contains(nmeScr))
			{
				yield break;
			}
		}
		
		// With a delay of zero or less, the nme is counted and buffed at once without joining the
		// delayed list.
		_ActualNmesOnTrap += 1;
		AddBuff(nmeScr);
	}

	void AddBuff(scr_NmeMain nmeScr)
	{		
		// The name "SpikeTrap" must match the GetBuff and RemoveBuff lookups used elsewhere in
		// this class.
		Nme_BuffItem_DoT spikeBuff = new Nme_BuffItem_DoT("SpikeTrap", new LoF.HitData(true, amountDamageDealedToNme, false, true, false, tr.position, null, "Trap"), tickDamageForDoT, 0f);
		nmeScr.AddBuff(spikeBuff, true, false);
	}

	public void PlaySFX_OnEvent()
	{
		if (onEventSFX != null)
			LoF_AudioUtilities.PlaySFX(onEventSFX, false);
	}
	public void PlaySFX_OnEnd()
	{
		if (onEndSFX != null)
			LoF_AudioUtilities.PlaySFX(onEndSFX, false);
	}
}
