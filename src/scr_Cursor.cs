/*
 * SetCursor only records the requested type in currentType, where other code can read it; no
 * pointer change happens here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// The mouse cursor's look.
/// </summary>
public class scr_Cursor : MonoBehaviour
{
	public enum CursorType
	{
		Reset,
		Hidden,
	}

	public CursorType currentType;

	public void SetCursor(scr_Cursor.CursorType type)
	{
		currentType = type;
	}
}
