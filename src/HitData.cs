/*
 * One hit as a plain object: its damage, the critical, armor-ignoring, knockback and environmental
 * flags, where it lands, the attacking object and a source name. The constructor sets every field.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LoF
{
	public class HitData
	{
		public bool environmental;
		public int damage;
		public bool critical;
		public bool ignoreArmor;
		public bool knockback;
		public Vector3 position;
		public GameObject attacker;
		public string source;

		public HitData(bool environmental, int damage, bool critical, bool ignoreArmor, bool knockback, Vector3 position, GameObject attacker, string source)
		{
			this.environmental = environmental;
			this.damage = damage;
			this.critical = critical;
			this.ignoreArmor = ignoreArmor;
			this.knockback = knockback;
			this.position = position;
			this.attacker = attacker;
			this.source = source;
		}
	}
}
