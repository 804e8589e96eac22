using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LoF
{
	public class HitData
	{
		public HitData(bool a, int damage, bool b, bool c, bool d, Vector3 position, object unknownRef, string source)
		{
		}
	}
}
