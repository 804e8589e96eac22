using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_Cursor : MonoBehaviour
{
	public enum CursorType
	{
		Reset,
		Hidden,
	}

	public void SetCursor(scr_Cursor.CursorType type)
	{
	}
}
