/*
 * Stores one serializable skill-tree node: its id, the ids of its parents, the power name, and a
 * runtime power whose status it reports. Sorting puts nodes with fewer parents first and breaks
 * ties by id. Nodes with no parent list sort last.
 */
using LoF;
using System;
using System.Collections.Generic;

// A simple way to store an graph. Some from : http://unity3d.com/learn/tutorials/modules/intermediate/data-persistence/save-files?playlist=17141
[Serializable]
public class SkillNode: IComparable<SkillNode>
{
    public int id;
    public List<int> parentList;
    public string powerInternalName;

    public SkillNode()
    {
        
    }
    
    public SkillNode(SkillNode skillNode)
    {
        this.id = skillNode.id;
        // Copies the list reference, so the copy and the source share one parent list.
        this.parentList = skillNode.parentList;
        this.powerInternalName = skillNode.powerInternalName;
    }

    public scr_Power CurrentPower
    {
        get;
        set;
    }

    public aptitudeStateEnum powerState
    {
        get{
            // CurrentPower must be assigned before this is read.
            return CurrentPower.currentStatus;
        }
    }  

    public int CompareTo(SkillNode compared)
    {
        // A node with no parent list sorts after any node that has one.
        if(this.parentList == null)
            return compared.parentList == null ? this.id.CompareTo(compared.id) : 1;
        if(compared.parentList == null)
            return -1;
        int byParentCount = parentList.Count.CompareTo(compared.parentList.Count);
        if(byParentCount != 0)
            return byParentCount;
        return this.id.CompareTo(compared.id);
    }
}
