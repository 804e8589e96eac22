using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using LoF;

/// <summary>
/// The enemies of a combat room. LoadData reads the room's enemy config, the text asset at
/// scr_RoomConfig.GetRoomNmeConfigPath(), one entry per line, fields split by single spaces:
///   * comment
///   spw_Avatar x y z rx ry rz         the avatar's spawn point (read by scr_RoomGenerator)
///   zone x y z N nme x y z ...        an aggro zone at (x, y, z) with N enemies, each the prefab
///                                     Resources/Nme/&lt;nme&gt; placed at (x, y, z) from the room's
///                                     position, y being its height above the ground (0);
///                                     shipped: nme_Grunt
///   * End of Topology                 nothing after it is read
/// The enemies wait for the avatar's arrival (enemyWaveLaunched); once all are dead the room ends.
/// </summary>
public class scr_EnemyManager : MonoBehaviour
{
	public event System.Action InitCompleted;
	public bool enemyWaveLaunched;
	List<scr_NmeMain> _Nmes = new List<scr_NmeMain>();
	scr_Room _Room;
	bool _Ended;

	/// <summary>
	/// A visited room (its fight was won) spawns nothing again, so it ends as soon as the avatar
	/// arrives; a room left mid-fight keeps the enemies it spawned.
	/// </summary>
	public void LoadData(scr_Room room)
	{
		_Room = room;
		enemyWaveLaunched = false;
		_Ended = false;
		if (!room.myConfig.visited && _Nmes.Count == 0)
		{
			SpawnNmes(room.myConfig.GetRoomNmeConfigPath());
		}

		scr_GOList.Instance.GetCurrentAvatarScript().onRoomArrival += LaunchWave;
		if (InitCompleted != null)
		{
			InitCompleted();
		}
	}

	void SpawnNmes(string path)
	{
		TextAsset config = Resources.Load(path) as TextAsset;
		if (config == null)
		{
			Debug.LogError("No nme config at \"" + path + "\"");
			return;
		}

		StringReader reader = new StringReader(config.text);
		string line;
		while ((line = reader.ReadLine()) != null && line != "* End of Topology")
		{
			if (line.StartsWith("*") || line.StartsWith("spw_Avatar"))
			{
				continue;
			}

			string[] split = line.Split(' ');
			for (int i = 0; i < int.Parse(split[4]); i++)
			{
				Vector3 pos = new Vector3(Parse(split[6 + i * 4]), Parse(split[7 + i * 4]), Parse(split[8 + i * 4]));
				GameObject nme = Instantiate(Resources.Load("Nme/" + split[5 + i * 4]), transform.position + pos, Quaternion.identity) as GameObject;
				nme.transform.parent = transform;
				_Nmes.Add(nme.GetComponent<scr_NmeMain>());
			}
		}
	}

	static float Parse(string value)
	{
		return float.Parse(value, CultureInfo.InvariantCulture);
	}

	void LaunchWave()
	{
		scr_GOList.Instance.GetCurrentAvatarScript().onRoomArrival -= LaunchWave;
		enemyWaveLaunched = true;
	}

	void Update()
	{
		if (!enemyWaveLaunched || _Ended)
		{
			return;
		}

		foreach (scr_NmeMain nme in _Nmes)
		{
			if (nme && !nme.Dead)
			{
				return;
			}
		}

		EndFight();
	}

	/// <summary>
	/// Ends the fight at once: the enemies still alive are removed.
	/// </summary>
	public void ForceEnd()
	{
		foreach (scr_NmeMain nme in _Nmes)
		{
			if (nme && !nme.Dead)
			{
				Destroy(nme.gameObject);
			}
		}

		EndFight();
	}

	/// <summary>
	/// The room's own loot (its reward) appears once its fight is won, which marks it visited.
	/// </summary>
	void EndFight()
	{
		_Ended = true;
		_Nmes.Clear();
		_Room.ActivateEndButton();
		_Room.SpawnRoomLoot();
	}
}
