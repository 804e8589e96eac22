using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_Button_ReturnLobby : MonoBehaviour
{
	public void ForceCheckActivation()
	{
	}
}
