using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_Tutorial_Phase2 : scr_Tutorial_PhaseBase
{
	public List<scr_NmeMain> nmeList;
}
