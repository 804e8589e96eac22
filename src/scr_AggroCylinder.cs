using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// Aggro zone of the controls tutorial: when the avatar enters, its enemies spawn one by one
/// (positions from the zone centre); once they are all dead the zone reports itself completed to
/// the manager and goes away.
/// </summary>
public class scr_AggroCylinder : MonoBehaviour
{
	// Zones alive in the current layout.
	public static int _CurrentActiveAggroAmount;
	public List<AggroedNME> nmeListToSpawn;
	int _Index;
	scr_TutorialManager _Manager;
	List<scr_NmeMain> _Nmes;
	bool _AllSpawned;

	void Awake()
	{
		_CurrentActiveAggroAmount++;
		scr_GOList.Instance.aggroZoneList.Add(gameObject);
	}

	public void SetIndex(int index, scr_TutorialManager manager)
	{
		_Index = index;
		_Manager = manager;
	}

	void OnTriggerEnter(Collider other)
	{
		if (_Nmes == null && other.CompareTag("Player"))
			StartCoroutine(SpawnNmes());
	}

	IEnumerator SpawnNmes()
	{
		_Nmes = new List<scr_NmeMain>();
		yield return new WaitForSeconds(_Manager.delaiBeforeStartSpawningNmes);

		foreach (AggroedNME t_Nme in nmeListToSpawn)
		{
			Vector3 t_Position = transform.position + t_Nme.position;
			if (_Manager.staticNmeSpawningFX)
				scr_Pooler.instance.InstantiateFXFromPool(_Manager.staticNmeSpawningFX, t_Position, Quaternion.identity, null, 1f);
			GameObject t_Go = Instantiate(Resources.Load("Nme/" + t_Nme.nameForLoading), t_Position, Quaternion.identity) as GameObject;
			_Nmes.Add(t_Go.GetComponent<scr_NmeMain>());
			yield return new WaitForSeconds(_Manager.delaiBetweenEachStaticNmeSpawn);
		}
		_AllSpawned = true;
	}

	void Update()
	{
		if (_AllSpawned && _Nmes.TrueForAll(t_Nme => !t_Nme || t_Nme.Dead))
		{
			_AllSpawned = false;
			_Manager.SetAggroCompletedForControlsTutorial(_Index);
			DestroyAggro();
		}
	}

	public void DestroyAggro()
	{
		_CurrentActiveAggroAmount--;
		scr_GOList.Instance.aggroZoneList.Remove(gameObject);
		Destroy(gameObject);
	}
}
