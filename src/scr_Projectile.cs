using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_Projectile : MonoBehaviour
{
	public GameObject myOwner;
	public Transform tr;

	public void SetYAngle(float angle)
	{
	}
}
