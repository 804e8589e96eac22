using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

// A projectile: flies straight ahead at speed units per second; listed in scr_GOList while live.
// Reaching the avatar (not its owner), it deals its damage and goes back to the pool.
public class scr_Projectile : MonoBehaviour
{
	public GameObject myOwner;
	public Transform tr;
	public float speed = 10f;
	public int damage;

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

	void OnTriggerEnter(Collider hit)
	{
		if (hit.gameObject == myOwner || !hit.CompareTag("Player"))
			return;
		scr_GOList.Instance.GetCurrentAvatarScript().ReceiveDamage(damage, "Trap", null, myOwner);
		scr_Pooler.instance.ReturnGenericToPool(gameObject, false);
	}

	public void SetYAngle(float angle)
	{
		Vector3 euler = tr.eulerAngles;
		euler.y = angle;
		tr.eulerAngles = euler;
	}
}
