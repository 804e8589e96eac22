using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// The aggro-zone count on the Level HUD.
/// </summary>
public class scr_AggroPanel : MonoBehaviour
{
	public GameObject aggroInfo;
	public UILabel aggroLabel;

	public void SetAggroInfo(int count)
	{
		aggroInfo.SetActive(true);
		aggroLabel.text = count.ToString();
	}

	public void HideAggroInfo()
	{
		aggroInfo.SetActive(false);
	}
}
