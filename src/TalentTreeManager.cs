using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// The talent tree: skill trees whose nodes show the state of the powers they name.
/// </summary>
public class TalentTreeManager : MonoBehaviour
{
	public static TalentTreeManager Instance { get; private set; }
	public List<SkillTreeData> skillTrees = new List<SkillTreeData>();

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Links each node to the power of its name in the power info manager's groups.
	/// </summary>
	public void Init()
	{
		scr_PowerInfoManager powers = scr_PowerInfoManager.instance;
		foreach (SkillTreeData tree in skillTrees)
		{
			foreach (SkillNode node in tree.skillNodeList)
			{
				foreach (scr_PowerGroup group in new scr_PowerGroup[] { powers.attack, powers.mobility, powers.passive })
				{
					scr_Power power = group.powers.Find(p => p.powerName == node.powerInternalName);
					if (power != null)
					{
						node.CurrentPower = power;
					}
				}
			}
		}
	}
}
