/*
 * The passive power group. Its constructor adds Levitation and MasterKey, and each property looks
 * its power up by name through GetPower.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

[System.Serializable]
public class scr_PassiveGroup : scr_PowerGroup
{
	public scr_PassiveGroup()
	{
		powers.Add(new scr_Power { powerName = "Levitation" });
		powers.Add(new scr_Power { powerName = "MasterKey" });
	}

	public scr_Power levitation { get { return GetPower("Levitation"); } }
	public scr_Power masterKey { get { return GetPower("MasterKey"); } }
}
