using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_SpecialRoom_Manager : MonoBehaviour
{
	public void LoadData(scr_Room room)
	{
	}
}
