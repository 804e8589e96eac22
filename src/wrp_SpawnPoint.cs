/*
 * Declares an empty MonoBehaviour type, with no fields, methods or callbacks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class wrp_SpawnPoint : MonoBehaviour
{
}
