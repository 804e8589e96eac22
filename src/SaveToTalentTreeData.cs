using UnityEngine;

public class SaveToTalentTreeData : MonoBehaviour
{
    public SkillTreeData skillTreeData;
}
