using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_Tutorial_Phase3 : scr_Tutorial_PhaseBase
{
	public GameObject respawnPoint;
}
