/*
 * An enum with no named members; its only ready value is zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public enum ModifierReward
{
}
