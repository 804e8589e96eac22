/*
 * Aims a turret at the avatar and fires bursts of pooled projectiles from muzzleDummy. Update
 * advances a cooldown and starts the ShootProjectiles coroutine once delayBetweenActivations has
 * passed while _SomethingInTrap holds; _Shooting blocks overlapping bursts. Trigger callbacks keep
 * _PlayerOnTrap and _CurrentNmeMainList current, while timed traps ignore triggers and fire on the
 * cooldown alone after a random first delay. Warning FX, active FX and the animator bool all
 * follow the same timers, and avatar death halts everything until OnEnable runs again.
 */
using System.Collections;
using System.Collections.Generic;
using LoF;
using UnityEngine;

public class scr_ShootTrap : scr_Trap
{
	public bool timedActivation;
	public float delayFirstActivationMin;
	public float delayFirstActivationMax;
	public float delayBetweenActivations;
	public int qtyProjToShoot;
	public float delayBetweenProj;
	public float randomDeviation;
	public GameObject projectile;
	public Transform muzzleDummy;
	public GameObject muzzleFX;
	public LoF_AudioItem muzzleSound;
	private GameObject _MuzzleFX;
	public bool lookAtAvatar;
	public float rotationSpeed;
	public bool rotateOnlyHead;
	public Transform head;
	public string attackAnimationName;
	public bool affectFlying;
	public bool startSfxByTrigger;
	public bool endSfxByTrigger;
	public LoF_AudioItem onEventSFX;
	public LoF_AudioItem onEndSFX;
	private Transform tr;
	private Animator _MyAnimator;
	private scr_Avatar _AvaScr;
	private float _FirstActivationDelay;
	private float _TimeSinceEnabled;
	private float _TimeSinceLastActive;
	
	private bool _TrapDisabled;
	private bool _PlayerOnTrap;
	private List<scr_NmeMain> _CurrentNmeMainList = new List<scr_NmeMain>();
	/// <summary>
	/// Starts far above minimumActiveTime so the trap does not count as recently active until a
	/// trigger entry or burst resets it to 0.
	/// </summary>
	private float _ActiveTimer = 100f;
	private bool _Shooting;
	private bool NmeOnTrap
	{
		get
		{
			return this._CurrentNmeMainList.Count > 0;
		}
	}

	public GameObject activeFXPrefab;
	public Transform activeFXParent;
	GameObject _ActiveFX;

	public bool singleSoundForBurst = true;

	public float minimumActiveTime = 1;
	public float warningTime = 1;
	public bool warningEndAtShoot;
	
	public GameObject warningFXPrefab;
	public Transform warningFXParent;
	GameObject _WarningFX;

	void Awake()
	{
		tr = transform;
		_MyAnimator = GetComponent<Animator>();
	}
	/// <summary>
	/// Returns before the avatar subscription and timer setup when there is no game manager; the
	/// first-shot delay is drawn fresh on every enable.
	/// </summary>
	void OnEnable()
	{
		if (scr_GameManager.Instance == null)
		{
			return;
		}
		_TrapDisabled = false;
		
		_AvaScr = scr_GOList.Instance.GetCurrentAvatarScript();
		_AvaScr.onAvatarDie += AvatarDie;
		
		_TimeSinceEnabled = 0;
		_FirstActivationDelay = Random.Range(delayFirstActivationMin, delayFirstActivationMax);
	}
	void OnDisable()
	{
		if (scr_GameManager.Instance == null)
		{
			return;
		}
		
		_AvaScr.onAvatarDie -= AvatarDie;
		
		_CurrentNmeMainList = new List<scr_NmeMain>();
		_PlayerOnTrap = false;
		_Shooting = false;
		// Timed traps wait a full delayBetweenActivations after their first delay, while trigger
		// traps are primed to fire on the first frame something enters.
		_TimeSinceLastActive = timedActivation ? 0 : delayBetweenActivations;
		_TimeSinceEnabled = 0;
		
		LoF_AudioUtilities.StopSFX(onEventSFX, false);

		
		if (_WarningFX)
		{
			scr_Pooler.instance.ReturnFXToPool(_WarningFX);
			_WarningFX = null;
		}
		
		if (_MuzzleFX)
		{
			scr_Pooler.instance.ReturnFXToPool(_MuzzleFX);
			_MuzzleFX = null;
		}
	}
	/// <summary>
	/// Disables the trap until the next OnEnable. StopAllCoroutines can cut a burst short, so
	/// _Shooting and the cooldown are reset here by hand.
	/// </summary>
	void AvatarDie()
	{
		if (_MyAnimator != null)
		{
			_MyAnimator.SetBool(attackAnimationName, false);
		}
		
		_TrapDisabled = true;
		
		LoF_AudioUtilities.StopSFX(onEventSFX, false);
		
		StopAllCoroutines();
		_Shooting = false;
		_TimeSinceLastActive = timedActivation ? 0 : delayBetweenActivations;
		
		if (_WarningFX)
		{
			scr_Pooler.instance.ReturnFXToPool(_WarningFX);
			_WarningFX = null;
		}
		
		if (_ActiveFX)
		{
			scr_Pooler.instance.ReturnFXToPool(_ActiveFX);
			_ActiveFX = null;
		}
		// Clears the animator bool a second time 0.1 s later.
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
	/// <summary>
	/// Timed traps always count as occupied, so they fire every delayBetweenActivations without any
	/// trigger.
	/// </summary>
	bool _SomethingInTrap
	{
		get
		{
			return (_PlayerOnTrap || NmeOnTrap || _ActiveTimer < minimumActiveTime || timedActivation);
		}
	}
	void Update()
	{
		if (_TrapDisabled)
		{
			return;
		}

		// Outside combat the trap disables itself, and only OnEnable clears the flag again.
		if (onlyInCombat)
		{
			if (!scr_GOList.Instance.GetCurrentAvatarScript().IsInCombat())
			{
				_TrapDisabled = true;
			}
		}
		
		// During the first delay, neither _ActiveTimer nor the cooldown advances.
		if (timedActivation)
		{
			if (_TimeSinceEnabled < _FirstActivationDelay)
			{
				_TimeSinceEnabled += Time.deltaTime;
				return;
			}
		}
		
		_ActiveTimer += Time.deltaTime;
		_TimeSinceLastActive += Time.deltaTime;
		
		if (lookAtAvatar)
		{
			// Uses the avatar cached in OnEnable.
			TurnTowardTarget(_AvaScr.transform.position);
		}
		
		if (!timedActivation)
		{
			// Walks backwards so RemoveAt does not skip entries; null entries are dropped
			// directly, dead ones go through RemoveNmeFromList.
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
			}
		}
		
		// With nothing present, the cooldown is pushed to full so the next arrival fires at once.
		// Example: delay 3, 1 s since the last burst, everyone leaves: the value becomes 3, and
		// the next entry shoots that frame.
		if (!_SomethingInTrap)
		{
			if (_TimeSinceLastActive < delayBetweenActivations)
			{
				_TimeSinceLastActive = delayBetweenActivations;
			}
		}
		
		if (warningFXPrefab != null)
		{
			if (_WarningFX == null)
			{
				// Spawns the warning warningTime before the trap is ready. Example: delay 3 and
				// warning 1 spawn it 2 s after a burst. An idle trap already counts as ready, so
				// its warning shows while it waits.
				if (_TimeSinceLastActive >= delayBetweenActivations - warningTime)
				{
					_WarningFX = scr_Pooler.instance.InstantiateFXFromPool(warningFXPrefab, warningFXParent.position, warningFXParent.rotation, warningFXParent);
				}
			}
		}
		
		// The cooldown restarts when a burst starts, not when it ends. Example: delay 2 with 5
		// shots 0.5 s apart gives a 2.5 s burst, so the next burst can start as soon as this one
		// finishes.
		bool readyToShoot = _SomethingInTrap && _TimeSinceLastActive >= delayBetweenActivations && !_Shooting;
		
		if (readyToShoot)
		{
			_TimeSinceLastActive = 0;
			_ActiveTimer = 0;
			StartCoroutine(ShootProjectiles());
		}

		if (activeFXPrefab)
		{
			// Active FX exists while shooting and is returned once not shooting and
			// minimumActiveTime has passed since the last burst start or accepted entry.
			if (_ActiveFX && !_Shooting && _ActiveTimer > minimumActiveTime)
			{
				scr_Pooler.instance.ReturnFXToPool(_ActiveFX);
				_ActiveFX = null;
			}
			else if (_Shooting && !_ActiveFX)
			{
				_ActiveFX = scr_Pooler.instance.InstantiateFXFromPool(activeFXPrefab, activeFXParent.position, activeFXParent.rotation, activeFXParent);
			}
		}

		if (_MyAnimator != null)
		{
			_MyAnimator.SetBool(attackAnimationName, _Shooting);
		}
	}
	void OnTriggerEnter(Collider hit)
	{
		if (timedActivation)
		{
			return;
		}
		if (_TrapDisabled)
		{
			return;
		}
		if (hit.isTrigger)
		{
			return;
		}
		// Plays for any non-trigger collider, before the tag is checked.
		if (startSfxByTrigger) LoF_AudioUtilities.PlaySFX(onEventSFX, false);

		switch (hit.tag)
		{
		case ("Player"):
			// A levitating avatar is ignored unless affectFlying is set.
			if (!affectFlying && scr_GOList.Instance.GetCurrentAvatarScript().passive.levitation.IsActive)
			{
				return;
			}

			_PlayerOnTrap = true;
			break;
		case ("nme"):
			scr_NmeMain nmeScr = hit.GetComponentInParent<scr_NmeMain>();
			if (nmeScr == null) return;

			if (!affectFlying && nmeScr.movingParameters.movementType == nmeMovementTypeEnum.Flying)
			{
				return;
			}

			AddNmeToList(nmeScr);
			break;
		default:
			return;
		}
		
		// Only accepted player or nme entries reach here; every other case returns first.
		_ActiveTimer = 0;
	}
	void OnTriggerExit(Collider hit)
	{
		if (timedActivation)
		{
			return;
		}
		if (_TrapDisabled)
		{
			return;
		}
		if (hit.isTrigger)
		{
			return;
		}
		// Runs for any non-trigger collider leaving, whatever its tag.
		if (endSfxByTrigger)
		{
			LoF_AudioUtilities.StopSFX(onEventSFX, false);
			LoF_AudioUtilities.PlaySFX(onEndSFX, false);
		}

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
		default:
			return;
		}
		
		// Once the trap is empty, the cooldown is forced to full so the next entry shoots
		// immediately.
		if (!_SomethingInTrap)
		{
			_TimeSinceLastActive = delayBetweenActivations;
		}
	}
	void AddNmeToList(scr_NmeMain nmeScr)
	{
		if (_CurrentNmeMainList.Contains(nmeScr))
			return;
		
		_CurrentNmeMainList.Add(nmeScr);
	}
	public void RemoveNmeFromList(scr_NmeMain nmeScr)
	{
		if (!_CurrentNmeMainList.Contains(nmeScr))
			return;
		
		_CurrentNmeMainList.Remove(nmeScr);
	}
	public void PlaySFX_OnEvent()
	{
		if (onEventSFX != null)
			LoF_AudioUtilities.PlaySFX(onEventSFX);
	}
	public void PlaySFX_OnEnd()
	{
		if (onEndSFX != null)
			LoF_AudioUtilities.PlaySFX(onEndSFX);
	}

	/// <summary>
	/// Fires qtyProjToShoot pooled projectiles, replacing the muzzle FX on each shot.
	/// warningEndAtShoot decides whether the warning is removed before the first shot or after the
	/// last.
	/// </summary>
	IEnumerator ShootProjectiles()
	{
		_Shooting = true;

		int projShot = 0;

		if (_WarningFX && warningEndAtShoot)
		{
			scr_Pooler.instance.ReturnFXToPool(_WarningFX);
			_WarningFX = null;
		}

		if(singleSoundForBurst)
		{
			LoF_AudioUtilities.PlaySFX(muzzleSound);
		}

		while (projShot < qtyProjToShoot)
		{
			if (_MuzzleFX)
			{
				scr_Pooler.instance.ReturnFXToPool(_MuzzleFX);
			}
			
			if (muzzleFX)
			{
				_MuzzleFX = scr_Pooler.instance.InstantiateFXFromPool(muzzleFX, muzzleDummy.position, muzzleDummy.rotation, tr, 2.5f);
			}
			
			if (!singleSoundForBurst)
			{
				LoF_AudioUtilities.PlaySFX(muzzleSound);
			}
			
			if (projectile == null || projectile.Equals(null))
			{
				Debug.LogError("ERROR 53b : OBS : " + gameObject.name + " Projectile is missing");
				_Shooting = false;
				yield break;
			}
			
			GameObject proj = scr_Pooler.instance.InstantiateProjectileFromPool(projectile, muzzleDummy.position, muzzleDummy.rotation);
			
			if (!proj)
			{
				Debug.LogError("ERROR 54b : OBS : " + gameObject.name + " Cannot create it's projectile");
				_Shooting = false;
				yield break;
			}
			
			projShot += 1;
			
			scr_Projectile projectileScript = proj.GetComponent<scr_Projectile>();
			
			if (projectileScript)
			{
				projectileScript.myOwner = gameObject;
				
				// Adds a random yaw offset in degrees. Example: yaw 90 with deviation 10 gives a
				// yaw between 80 and 100; values of 0.01 or below skip this.
				if (randomDeviation > 0.01f)
				{
					float angle = projectileScript.tr.eulerAngles.y;
					angle += Random.Range(-randomDeviation, randomDeviation);
					projectileScript.SetYAngle(angle);
				}
			}
			
			// The wait also follows the last shot, so a burst lasts qtyProjToShoot ×
			// delayBetweenProj.
			yield return new WaitForSeconds(delayBetweenProj);
		}

		if (_WarningFX && warningEndAtShoot == false)
		{
			scr_Pooler.instance.ReturnFXToPool(_WarningFX);
			_WarningFX = null;
		}

		_Shooting = false;
	}
	/// <summary>
	/// Gets the unsigned angle from acos of the clamped dot product and the turn direction from the
	/// sign of the cross product's y. It then rotates about world up by at most rotationSpeed ×
	/// deltaTime degrees, snapping when closer. Example: 30° off at speed 90 with dt 0.1 turns 9°.
	/// </summary>
	protected void TurnTowardTarget(Vector3 targetPos)
	{
		Transform targetTr = rotateOnlyHead ? head : tr;
		
		if (!targetTr)
		{
			return;
		}
		
		Vector3 targetDir = targetPos - targetTr.position;
		targetDir.y = 0;
		
		targetDir.Normalize();
		
		// The clamp keeps float rounding from pushing the dot product outside acos's domain.
		float angleInRadians = Mathf.Acos(Mathf.Clamp(Vector3.Dot(targetTr.forward, targetDir), -1.0f, 1.0f));
		
		float turnDirection = Vector3.Cross(targetTr.forward, targetDir).y > 0 ? 1 : -1;
		
		float angle = angleInRadians * Mathf.Rad2Deg;
		
		if (lookAtAvatar && angle > rotationSpeed * Time.deltaTime)
		{
			targetTr.Rotate(Vector3.up * turnDirection, rotationSpeed * Time.deltaTime);
		}
		else
		{
			targetTr.Rotate(Vector3.up * turnDirection, angle);
		}
	}
}
