/*
 * Stores one aptitude category's skill graph as an asset, with nodes linked through their parent
 * ids.
 */
using LoF;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// A simple way to store an graph. Some from : http://unity3d.com/learn/tutorials/modules/intermediate/data-persistence/save-files?playlist=17141
public class SkillTreeData : ScriptableObject {
    public LoF.aptitudeCategoryEnum powerType;
    public List<SkillNode> skillNodeList;
}
