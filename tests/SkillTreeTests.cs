/*
 * Checks how SkillNode sorts, what its copy constructor shares with the original, and how
 * powerState tracks the power assigned to the node.
 */
using System.Collections.Generic;
using LoF;
using StandIn;
using UnityEngine;
using Xunit;

public class SkillTreeTests
{
	static SkillNode Node(int id, params int[] parents)
	{
		// A null parents array keeps parentList null rather than empty; the power name is "Power"
		// plus the id.
		return new SkillNode { id = id, parentList = parents == null ? null : new List<int>(parents), powerInternalName = "Power" + id };
	}

	[Fact]
	public void TreeSortsFewerParentsFirstThenByIdAndNodesFollowTheirPower()
	{
		GameHost.Start();
		SkillTreeData tree = ScriptableObject.CreateInstance<SkillTreeData>();
		tree.skillNodeList = new List<SkillNode> { Node(6, null), Node(4, 1, 2), Node(3, 0), Node(5, null), Node(1, 0), Node(0) };

		// Fewer parents first, ties broken by id: 0 with none, 1 and 3 with one, 4 with two; the
		// two nodes with a null list end up last.
		tree.skillNodeList.Sort();
		Assert.Equal(new[] { 0, 1, 3, 4 }, tree.skillNodeList.ConvertAll(n => n.id).GetRange(0, 4));
		Assert.Null(tree.skillNodeList[4].parentList);
		Assert.Null(tree.skillNodeList[5].parentList);

		// The copy shares node 4's parentList: adding 3 through the copy shows up in the original
		// as 1, 2, 3.
		SkillNode copy = new SkillNode(tree.skillNodeList[3]);
		copy.parentList.Add(3);
		Assert.Equal(new[] { 1, 2, 3 }, tree.skillNodeList[3].parentList);

		scr_PowerGroup attack = scr_PowerInfoManager.instance.attack;
		attack.powers.Add(new scr_Power { powerName = copy.powerInternalName });
		// powerState follows the assigned power: Inactive until SetActive on the attack group
		// makes it Active.
		copy.CurrentPower = attack.powers[0];
		Assert.Equal(aptitudeStateEnum.Inactive, copy.powerState);
		attack.SetActive(copy.CurrentPower, false, false);
		Assert.Equal(aptitudeStateEnum.Active, copy.powerState);
	}
}
