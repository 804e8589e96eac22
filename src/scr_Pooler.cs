using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_Pooler : MonoBehaviour
{
	public static scr_Pooler instance { get; private set; }

	void Awake()
	{
		instance = this;
	}

	public void EnsureMinimums(int count, bool flag)
	{
	}

	public GameObject InstantiateFXFromPool(GameObject prefab, Vector3 position, Quaternion rotation, Transform parent, float lifeTime = 0)
	{
		return default;
	}

	public GameObject InstantiateProjectileFromPool(GameObject prefab, Vector3 position, Quaternion rotation)
	{
		return default;
	}

	public void ReturnFXToPool(GameObject fx)
	{
	}

	public void ReturnGenericToPool(GameObject obj, bool flag)
	{
	}
}
