using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_ModificatorInfiniteCharge : scr_Modificator
{
}
