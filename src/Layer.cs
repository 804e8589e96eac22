/*
 * Unity layer numbers for the ground and obstacle layers, as constants.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LoF
{
	public static class Layer
	{
		public const int Ground = 8;
		public const int Obstacle = 9;
	}
}
