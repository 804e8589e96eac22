/*
 * Dresses the shuffle animation's cards as random rooms and plays the animation on request. Start
 * freezes the animator and builds a throwaway scr_RoomConfig for each card, with card 0 always a
 * boss-rune combat room. It picks each card's textures by composing names from that config and
 * searching the texture lists. StartShuffle unfreezes the animator, plays the sound and, after
 * fxDelay, enables the effect. Later DetachFX moves the effect to this object's parent, and
 * EndAnim deactivates the whole object.
 */
using UnityEngine;
using System.Collections.Generic;

public class scr_Shuffler : MonoBehaviour
{
    public GameObject		scaler;
	public Animator			animator;
    public List<scr_ShuffleCard> cards;
    public List<Texture> backgroundTex;
    public List<Texture> mainTex;
    public List<Texture> otherTex;
    public Texture emptyTex;

    public GameObject fx;
    public float fxDelay = 0.2f;
    // Use this for initialization
    void Start()
    {
		// Speed 0 holds the animation frozen until StartShuffle sets it to 1.
		animator.speed = 0.0f;
        for(int i = 0; i < cards.Count; i++)
        {
            scr_RoomConfig cfg = new scr_RoomConfig(0);
            // Card 0 carries the boss rune and card 2 a challenge; the tutorial clears the
            // challenge further down.
            cfg.containBossRune = (i==0);
            cfg.containChallenge = (i==2);
            // Card 0 is always Combat. Other cards are Combat with probability 0.8, otherwise
            // Glyph or UNUSED with about 0.1 each.
            cfg.roomType = Random.value < 0.8f || i ==0 ? LoF.roomTypeEnum.Combat : Random.value < 0.5f ? LoF.roomTypeEnum.Glyph : LoF.roomTypeEnum.UNUSED;
            // The integer Range excludes its upper bound, so the reward cast is one of 0 to 3.
            cfg.reward = (LoF.rewardType)Random.Range(0, 4);

            // Card 0 gets difficulty 1; the others get 0, 1 or 2.
            cfg.SetRoomDifficulty( i == 0 ? 1 : Random.Range(0, 3));
            // Only cards after 0 can be locked, each with a 15% chance.
            cfg.locked = Random.value < 0.15f && i > 0;
            // In the lobby state, the color comes from the next level index. Example:
            // levelIndex 2 gives color 3 in the lobby and color 2 otherwise.
            cfg.colorType = (LoF.colorType) (scr_GameManager.Instance.currentGameState.currentLevelState == LoF.levelStateEnum.Lobby ? scr_GameManager.levelIndex + 1 : scr_GameManager.levelIndex);
            if(scr_GameManager.Instance.inTutorial != LoF.InTutorialEnum.NotInTutorial)
                cfg.containChallenge = false;
            SetCardTex(cfg, i);
        }
        Scale();
    }

    void OnDisable()
    {
        if(fx && !fx.Equals(null)) {
            fx.SetActive(false);
        }
    }
    void Scale()
    {
        // Underworld levels keep the scaler's existing scale.
        if(scr_GameManager.Instance.currentGameState.currentLevelState == LoF.levelStateEnum.UnderworldLevel)
            return;
        
        float scalerScale;
        // Level 1 scales x and y by 3.5, levels 2 and 3 by 3.3, and every other level by 2.925; z
        // stays 1.
        switch (scr_GameManager.levelIndex)
        {
            case 1:
                scalerScale = 3.5f;
                break;
            case 2:
            case 3:
                scalerScale = 3.3f;
                break;
            default:
                scalerScale = 2.925f;
                break;
        }
        scaler.transform.localScale = new Vector3(scalerScale, scalerScale, 1.0f);
    }

    public void StartShuffle()
    {
        LoF_AudioUtilities.PlaySFX(LoF_AudioManager.Instance.uiSFX.cardShuffle);
        animator.speed = 1.0f;
        // Invoke looks up methods by name, so StartFX and DetachFX must keep their names.
        Invoke("StartFX", fxDelay);
    }

    void StartFX()
    {
        fx.SetActive(true);
        Invoke("DetachFX", 0.2f);
    }

    void DetachFX()
    {
        // Reparents the effect to this object's parent, so it stops following this object's
        // animated transform.
        fx.transform.parent = transform.parent;
    }

    void SetCardTex(scr_RoomConfig cfg, int id)
    {
        SetFrontTex(cards[id].recto, cfg);
        SetBackTex(cards[id].verso, cfg);
    }

    void SetFrontTex(Renderer rend, scr_RoomConfig cfg)
    {
        // The front renderer needs at least three materials: background, main picture and skull
        // overlay.
        rend.materials[0].mainTexture = GetBackgroundTex(cfg);
        rend.materials[1].mainTexture = GetMainTex(cfg);
        rend.materials[2].mainTexture = GetSkullTexture(cfg);
    }

    void SetBackTex(Renderer rend, scr_RoomConfig cfg)
    {
        // Enum values concatenate as their member names, so the back texture name is "Verso_"
        // followed by the color name.
        rend.materials[0].mainTexture = GetTexture("Verso_" + cfg.colorType, backgroundTex);
    }

    Texture GetTexture(string textureName, List<Texture>list)
    {
        // Searches by exact texture name and returns null when none matches.
        for(int i = 0; i < list.Count; i++)
        {
            if(list[i].name == textureName)
            {
                return list[i];
            }
        }
        return null;
    }

    Texture GetBackgroundTex(scr_RoomConfig cfg)
    {
        return GetTexture("Background_"+cfg.colorType, backgroundTex);
    }
    Texture GetMainTex(scr_RoomConfig cfg)
    {
        // A boss-rune card picks its texture number with the same level-state rule used for
        // colorType.
        if(cfg.WasBossRune)
            return GetTexture("Main_BossRune_"+ (scr_GameManager.Instance.currentGameState.currentLevelState == LoF.levelStateEnum.Lobby ? scr_GameManager.levelIndex + 1 : scr_GameManager.levelIndex), mainTex);
        switch(cfg.roomType)
        {
            case LoF.roomTypeEnum.Combat:
                // Priority order: a challenge first, then big, medium and small chests, then no
                // chest.
                if(cfg.containChallenge)
                    return GetTexture("Main_Challenge_Standard", mainTex);
				if(cfg.reward == LoF.rewardType.Big)
					return GetTexture("Main_BigChest", mainTex);
				if(cfg.reward == LoF.rewardType.Medium)
                    return GetTexture("Main_MediumChest", mainTex);
                if(cfg.reward == LoF.rewardType.Small)
					return GetTexture("Main_SmallChest", mainTex);
				return GetTexture("Main_NoChest", mainTex);
            case LoF.roomTypeEnum.Glyph:
                return GetTexture("Main_Glyph", mainTex);
            case LoF.roomTypeEnum.Sacrificial:
                return GetTexture("Main_Sacrificial", mainTex);
            case LoF.roomTypeEnum.Mystery:
                return GetTexture("Main_Mystery", mainTex);
            case LoF.roomTypeEnum.UNUSED: // Vault
                return GetTexture("Main_Secret", mainTex);
            case LoF.roomTypeEnum.Shop:
                return GetTexture("Main_Shop", mainTex);
            case LoF.roomTypeEnum.Upgrade:
                if(cfg.upgrade == LoF.upgradeType.Attack)
					return GetTexture("Main_UpgradeAttack", mainTex);
                else if(cfg.upgrade == LoF.upgradeType.Mobility)
                    return GetTexture("Main_UpgradeMobility", mainTex);
                else
					return GetTexture("Main_UpgradePassive", mainTex);
            default:
                return null;
        }
    }
    Texture GetSkullTexture(scr_RoomConfig cfg)
    {
        // Non-combat rooms and challenge rooms get the empty overlay instead of a skull.
        if(!cfg.roomType.Equals(LoF.roomTypeEnum.Combat) || cfg.containChallenge)
            return emptyTex;

        if(cfg.HadBoss)
            return GetTexture("Other_SkullBoss", otherTex);
        if(cfg.combat == LoF.combatType.Easy)
            return GetTexture("Other_SkullEasy", otherTex);
        if(cfg.combat == LoF.combatType.Medium)
            return GetTexture("Other_SkullMedium", otherTex);
        if(cfg.combat == LoF.combatType.Hard)
            return GetTexture("Other_SkullHard", otherTex);
        return emptyTex;
    }

    Texture GetLockTexture(scr_RoomConfig cfg)
    {
        // Locked configs get the lock overlay; all others get the empty texture.
        if(cfg.locked)
            return GetTexture("Other_Lock", otherTex);
        return emptyTex;
    }

    void EndAnim()
    {
        gameObject.SetActive(false);
    }
}
