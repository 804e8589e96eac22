using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_ModificatorChtulhu : scr_Modificator
{
}
