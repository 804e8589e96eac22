/*
 * Stores the latest static text and writes it to the Unity console; nothing is drawn by this
 * class.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_FloatingTextManager : MonoBehaviour
{
	public static scr_FloatingTextManager instance { get; private set; }
	public string staticText;

	void Awake()
	{
		instance = this;
	}

	public void DisplayStaticText(string text)
	{
		staticText = text;
		Debug.Log(text);
	}
}
