using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

// A projectile: flies straight ahead at speed units per second; listed in scr_GOList while live.
public class scr_Projectile : MonoBehaviour
{
	public GameObject myOwner;
	public Transform tr;
	public float speed = 10f;

	void Awake()
	{
		tr = transform;
	}

	void OnEnable()
	{
		scr_GOList.Instance.projectiles.Add(this);
	}

	void OnDisable()
	{
		scr_GOList.Instance.projectiles.Remove(this);
	}

	void Update()
	{
		tr.position += tr.forward * speed * Time.deltaTime;
	}

	public void SetYAngle(float angle)
	{
		Vector3 euler = tr.eulerAngles;
		euler.y = angle;
		tr.eulerAngles = euler;
	}
}
