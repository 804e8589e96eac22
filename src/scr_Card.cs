using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_Card : MonoBehaviour
{
	public Transform tr;
	public scr_RoomConfig config;

	public void Init(scr_RoomConfig config)
	{
	}

	public void ProcessHidden()
	{
	}

	public IEnumerator ThrowCard(Vector3 startPos, float speed)
	{
		yield break;
	}

	public void BecomeGrey()
	{
	}
}
