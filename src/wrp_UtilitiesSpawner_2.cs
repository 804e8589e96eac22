/*
 * Declares a MonoBehaviour component type whose body is left wholly empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class wrp_UtilitiesSpawner_2 : MonoBehaviour
{
}
