/*
 * Pairs a level's room configs with the card table that displays them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_Level
{
	public List<scr_RoomConfig> roomConfigList;
	public scr_CardTable cardTable;
}
