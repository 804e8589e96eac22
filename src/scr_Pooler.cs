/*
 * Take gives out a prefab's newest free instance or instantiates one. Return deactivates an
 * object, parents it under the pooler and files it in its prefab's free list. _Origin links each
 * instance to its prefab, and _Timers holds the coroutines of timed FX returns so an early return
 * can cancel them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

// FX, projectile and generic pools, keyed by the prefab each instance came from.
public class scr_Pooler : MonoBehaviour
{
	public static scr_Pooler instance { get; private set; }
	// Prefabs that EnsureMinimums pre-warms.
	public List<GameObject> prewarmedPrefabs = new List<GameObject>();
	readonly Dictionary<GameObject, List<GameObject>> _Free = new Dictionary<GameObject, List<GameObject>>();
	readonly Dictionary<GameObject, GameObject> _Origin = new Dictionary<GameObject, GameObject>();
	readonly Dictionary<GameObject, Coroutine> _Timers = new Dictionary<GameObject, Coroutine>();

	void Awake()
	{
		instance = this;
	}

	List<GameObject> Free(GameObject prefab)
	{
		List<GameObject> free;
		if (!_Free.TryGetValue(prefab, out free))
		{
			_Free[prefab] = free = new List<GameObject>();
		}
		// Purges entries whose objects were destroyed elsewhere, since a destroyed Unity object
		// compares as false.
		free.RemoveAll(o => !o);
		return free;
	}

	GameObject Create(GameObject prefab, Transform parent)
	{
		GameObject obj = (GameObject)Instantiate(prefab, parent);
		_Origin[obj] = prefab;
		return obj;
	}

	GameObject Take(GameObject prefab, Vector3 position, Quaternion rotation, Transform parent)
	{
		List<GameObject> free = Free(prefab);
		// Reuses the last instance in the free list, and with none free instantiates one under
		// parent.
		GameObject obj = free.Count > 0 ? free[free.Count - 1] : Create(prefab, parent);
		free.Remove(obj);
		obj.transform.parent = parent;
		obj.transform.position = position;
		obj.transform.rotation = rotation;
		obj.SetActive(true);
		return obj;
	}

	void Return(GameObject obj)
	{
		if (!obj)
		{
			return;
		}
		Coroutine timer;
		// Stops a pending timed return, so it cannot return the object again after the object is
		// reused.
		if (_Timers.TryGetValue(obj, out timer))
		{
			StopCoroutine(timer);
			_Timers.Remove(obj);
		}
		obj.SetActive(false);
		obj.transform.parent = transform;
		GameObject prefab;
		// An object the pooler never created becomes its own key, so it pools under itself.
		if (!_Origin.TryGetValue(obj, out prefab))
		{
			_Origin[obj] = prefab = obj;
		}
		List<GameObject> free = Free(prefab);
		// Guards against a double return adding the instance twice, which would let it be handed
		// out twice.
		if (!free.Contains(obj))
		{
			free.Add(obj);
		}
	}

	IEnumerator ReturnAfter(GameObject fx, float lifeTime)
	{
		yield return new WaitForSeconds(lifeTime);
		_Timers.Remove(fx);
		Return(fx);
	}

	// flag: the one caller passes true; it changes nothing.
	public void EnsureMinimums(int count, bool flag)
	{
		foreach (GameObject prefab in prewarmedPrefabs)
		{
			List<GameObject> free = Free(prefab);
			// Tops each prewarmed prefab's free list up to count, and a list already that long
			// gains nothing.
			while (free.Count < count)
			{
				GameObject obj = Create(prefab, transform);
				obj.SetActive(false);
				free.Add(obj);
			}
		}
	}

	public GameObject InstantiateFXFromPool(GameObject prefab, Vector3 position, Quaternion rotation, Transform parent, float lifeTime = 0)
	{
		GameObject fx = Take(prefab, position, rotation, parent);
		// With a lifeTime of 0 or less, the FX stays out until ReturnFXToPool is called.
		if (lifeTime > 0)
		{
			_Timers[fx] = StartCoroutine(ReturnAfter(fx, lifeTime));
		}
		return fx;
	}

	public GameObject InstantiateProjectileFromPool(GameObject prefab, Vector3 position, Quaternion rotation)
	{
		// Projectiles get a null parent and no timed return.
		return Take(prefab, position, rotation, null);
	}

	public void ReturnFXToPool(GameObject fx)
	{
		Return(fx);
	}

	// flag: the one caller passes false; it changes nothing.
	public void ReturnGenericToPool(GameObject obj, bool flag)
	{
		Return(obj);
	}
}
