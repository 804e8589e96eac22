using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class Nme_BuffItem_DoT
{
	public string buffName;
	public HitData hit;
	public float tick;
	// 0: lasts until removed.
	public float duration;
	float _TickTimer;
	float _Elapsed;

	public Nme_BuffItem_DoT(string buffName, HitData hit, float tick, float duration)
	{
		this.buffName = buffName;
		this.hit = hit;
		this.tick = tick;
		this.duration = duration;
	}

	// Deals the hit every tick seconds; true once a timed buff has run out.
	public bool Tick(scr_NmeMain target, float deltaTime)
	{
		_TickTimer += deltaTime;
		_Elapsed += deltaTime;
		if (_TickTimer >= tick)
		{
			_TickTimer -= tick;
			target.ReceiveHit(hit);
		}
		return duration > 0 && _Elapsed >= duration;
	}
}
