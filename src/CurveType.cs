/*
 * Curve shapes for MyExtensions.Get, which returns t squared for FakeSqrt.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LoF
{
	public enum CurveType
	{
		FakeSqrt,
	}
}
