/*
 * Holds the state of both tutorial stages in one singleton that persists across scene loads. Start
 * runs the controls stage as a coroutine, and Update then ticks the active phase object from a
 * 1-based currentPhase index into phases. Death, respawn and aggro-zone respawning feed back into
 * that same phase list. FinishingControlsTutorialCo hands over to StartGameInCardsTutorialModeCo.
 * The card stage then expects AssignDataForCardTableTutorial before Init_CardTutorial, after which
 * every step end saves progress and re-runs LookForCardDistribution against the shared
 * m_TutoRoomsCompleted flags, until FinishingCardsTutorial grants resources and DestroyTutoManager
 * removes the object.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

/// <summary>
/// Singleton MonoBehaviour. Phase objects, aggro zones, panels and card-table logic all call back
/// into the one instance exposed by Instance.
/// </summary>
public class scr_TutorialManager : MonoBehaviour
{
    /// <summary>
    /// Set to true in Awake; nothing in this class clears it again, even in DestroyTutoManager.
    /// </summary>
    public static bool IsTutorialRun;

    /// <summary>
    /// Claimed by the first instance to wake. DestroyTutoManager sets it back to null before
    /// destroying the object.
    /// </summary>
    private static scr_TutorialManager _Instance;
    public static scr_TutorialManager Instance { get { return _Instance; } }

    private scr_Avatar _AvatarScr;

    /// <summary>
    /// 1-based index into phases: the active phase is always phases[currentPhase - 1], so
    /// currentPhase 3 reads phases[2]. It is set to 0 when the card stage starts, and the glyph
    /// helper steps treat that value like phase 4.
    /// </summary>
    public int currentPhase;
    /// <summary>
    /// Order matters: StartControlsTutorial casts entry 1 to scr_Tutorial_Phase2 and entry 3 to
    /// scr_Tutorial_Phase4. Any other type at those positions throws an invalid-cast exception.
    /// </summary>
    public List<scr_Tutorial_PhaseBase> phases = new List<scr_Tutorial_PhaseBase>();

    /// <summary>
    /// Read in OnPhaseStart, where each controller's steps array decides whether its object is
    /// active in the current phase. This class never adds entries itself; they arrive through the
    /// ControlledGameobject getter.
    /// </summary>
    private List<scr_TutorialGameobjectController> _ControlledGameobject = new List<scr_TutorialGameobjectController>();
    public List<scr_TutorialGameobjectController> ControlledGameobject { get { return _ControlledGameobject; } }

    /// <summary>
    /// Optional. CreateAggroZonesForControlsTutorial falls back to
    /// scr_ResourceManager.Instance.aggroZonePrefab when this is left empty.
    /// </summary>
    public UnityEngine.Object aggroZonePrefab;
    public GameObject tutorialRoom;
    public float delaiBeforeStartSpawningNmes;
    public float delaiBetweenEachStaticNmeSpawn;
    public GameObject staticNmeSpawningFX;

    /// <summary>
    /// Split in half around the cleanup in Tutorial_AvatarDeathInControlsTutorial. A value of 2
    /// gives one second of black screen before the enemies are cleared and one second after.
    /// </summary>
    public float deathDuration;
    public float durationInFade;
    public float durationPauseAtEnd;
    public GameObject endPortal;
    public scr_Panel_AdjustControls adjustControlPanel;

    /// <summary>
    /// Set near the end of FinishingControlsTutorialCo so that Update stops ticking phases while
    /// the black screen fades in.
    /// </summary>
    bool _ControlsTutoEnded;
    /// <summary>
    /// While true, LateUpdate pins the avatar to a yaw of 135 degrees after every Update-time
    /// change in that frame.
    /// </summary>
    bool _ForceRotation;
    /// <summary>
    /// Only effective if set before Start runs. Once set, Start, Update and LateUpdate all return
    /// immediately for the rest of this object's life.
    /// </summary>
    private bool _SkipToCardTuto;
    /// <summary>
    /// True while CreateAggroZonesForControlsTutorial is building zones, so other code can tell a
    /// respawn from normal play.
    /// </summary>
    public bool _RespawningAggro;

    public bool playIntroCinematic = true;
    public string introCinematicName;
    public Collider levelColliderSet1;
    public Collider levelColliderSet2;
    public GameObject phase4FullSupport;
    public GameObject phase4BreakedSupport;
    public GameObject endTutorialDummyPosition;
    public GameObject optionalLightParent;
    public float endLerpSpeed;

    #region ControlsTuto

    public float overridenPresenceTimeGlyphNotif = 2;
    public scr_AggroCylinder _MyCurrentFirstAggro { get; set; }
    /// <summary>
    /// Scripts of the zones spawned by the last CreateAggroZonesForControlsTutorial call. The next
    /// call destroys them and clears the list.
    /// </summary>
    List<scr_AggroCylinder> _AggroZoneList = new List<scr_AggroCylinder>();

    public wrp_SpawnPoint avatarSpawner;

    /// <summary>
    /// Per-zone completion flags for phase 3, written by SetAggroCompletedForControlsTutorial.
    /// DestroyCompletedAggroZone reads them so that a zone already cleared stays cleared after a
    /// death respawn.
    /// </summary>
    public bool _AggroZone1_Phase3_Completed { get; set; }
    public bool _AggroZone2_Phase3_Completed { get; set; }

    /// <summary>
    /// Same role as the phase 3 flags, but for the two zones of phase 6.
    /// </summary>
    public bool _AggroZone1_Phase6_Completed { get; set; }
    public bool _AggroZone2_Phase6_Completed { get; set; }

    /// <summary>
    /// Per-phase counters. ResetVarForPhaseStart_ControlsTutorial zeroes most of them each time
    /// StartNextPhase_ControlsPhase moves on.
    /// </summary>
    public int amountOfGlyphShootedThisPhase { get; set; }
    public int amountOfMobilityShootedThisPhase { get; set; }
    public int amountOfNmesKilledThisPhase { get; set; }
    public int amountOfSucceededGlyphThisPhase { get; set; }
    public int amountOfSucceededShadowWalkThisPhase { get; set; }
    public int amountOfFailedGlyphThisPhase { get; set; }
    /// <summary>
    /// Incremented once for each enemy entry parsed from an aggro-zone file, so it counts entries
    /// across every zone of the current layout.
    /// </summary>
    public int totalNmesThisPhase { get; set; }
    public bool sawTutoVideo { get; set; }
    public bool canStartControlsTutorial { get; set; }
    public bool LastHitTutoAlreadyCompleted { get; set; }
    public bool firstRoomTutoAlreadyCompleted { get; set; }
    public bool lastRoomTutoAlreadyCompleted { get; set; }
    public int amountOfBasicShootedThisPhase { get; set; }
    public bool TriedNewGlyph { get; set; }

    public int amountOfMissBeforeWarningPhase4 = 4;
    #endregion

    #region Revive
    [HideInInspector]
    public List<scr_Ragdoll> phase5Ragdoll = new List<scr_Ragdoll>();
    [HideInInspector]
    public List<GameObject> phase5Shield = new List<GameObject>();
    #endregion

    #region Cards Tutorial
    /// <summary>
    /// Must be called before this component's Start to prevent the controls tutorial coroutine from
    /// running.
    /// </summary>
    public void SetSkipToCardTuto()
    {
        _SkipToCardTuto = true;
    }

    public bool m_CanDropAllLootsType { get; set; }
    /// <summary>
    /// One guard per card already put on the table, so AddCardToUnlock is not repeated. Flag
    /// indices do not always match card indices: flag 6 guards card 3, flag 4 guards card 5 and
    /// flag 5 guards card 11.
    /// </summary>
    private bool[] _CardOnTable = new bool[8];
    /// <summary>
    /// Supplied by AssignDataForCardTableTutorial. Every card-stage method dereferences it, so that
    /// call has to come first.
    /// </summary>
    private scr_CardTableForTuto m_CardTableForTuto;

    /// <summary>
    /// Set by CardTutorial_OnStepStart and zeroed when a table is assigned.
    /// </summary>
    public int m_Step { get; set; }
    /// <summary>
    /// Progress marker for the card stage. LookForCardDistribution only raises it, through
    /// Mathf.Max, while TryLoadCardTutorialProgression assigns it directly from saved rooms.
    /// </summary>
    public int currentTuto2Step { get; set; }

    public bool m_LastHitManagerAlreadySpawn { get; set; }
    private int m_LastCardIdEntered;

    /// <summary>
    /// The live instance spawned from the lastHitManager prefab. It is parented to this object, so
    /// it is destroyed along with it.
    /// </summary>
    private GameObject m_LastHitManager;
    public bool m_IsLastHitTuto { get; set; }
    public GameObject lastHitManager;

    public bool[] getTutoRoomCompleted { get { return m_TutoRoomsCompleted; } }
    /// <summary>
    /// Starts at 8 entries, but save and load reallocate it to m_CardTableForTuto.cards.Count.
    /// Index i always refers to card i on the tutorial table.
    /// </summary>
    private bool[] m_TutoRoomsCompleted = new bool[8];

    /// <summary>
    /// Each flag marks one dealing batch as done, so end-of-room passes in LookForCardDistribution
    /// deal every batch at most once.
    /// </summary>
    private bool m_Set1Distributed, m_Set2Distributed, m_Set3Distributed;
    /// <summary>
    /// Step number of the last step panel requested. 0 means no panel, and both RestoreStepPanel
    /// and DeleteCurrentStepPanel then do nothing.
    /// </summary>
    private int m_TutoStep_PanelIndex;
    /// <summary>
    /// Makes sure the greying of one of the two sibling cards 1 and 2 in LookForCardDistribution
    /// happens only once per session.
    /// </summary>
    private bool m_TrickyPartPassed;

    public bool m_AlreadyGotKeyFromShop { get; set; }
    public bool m_WentInShop { get; set; } 

    /// <summary>
    /// Restored from the saved "JumpBought" value. Init_CardTutorial reactivates dmgThrough when it
    /// is set.
    /// </summary>
    private bool _DmgThroughBought;

    /// <summary>
    /// Becomes true once room 1 or room 2 is completed. CanCountFalseClick exposes it.
    /// </summary>
    private bool m_CanCountFalseCardClick;
    private int m_FalseCardClickAmount;
    /// <summary>
    /// Number of counted misclicks before the misclick help panel appears, as long as room 3 is not
    /// completed.
    /// </summary>
    public int falsecardClick_NeededToDisplayFailSafePanel = 3;
    private bool m_MisclickPanel_AlreadyPopped;

    /// <summary>
    /// Granted once by FinishingCardsTutorial. The key amount is skipped when the masterKey passive
    /// is active.
    /// </summary>
    public int manaToGiveAfterCardTuto = 100;
    public int keyToGiveAfterCardTuto = 2;
    public int powerToGiveAfterCardTuto = 3;

    /// <summary>
    /// True for the whole of LookForCardDistribution. DelayedCheckForKey waits on it so that the
    /// key check never runs in the middle of dealing.
    /// </summary>
    public bool cardTableShuffling { get; set; }

    /// <summary>
    /// Turned on by SetCheckKey and turned off by DelayedCheckForKey when the player already holds
    /// a key.
    /// </summary>
    private bool m_CheckForKeyAtNextTurn;

    /// <summary>
    /// Failsafe panels are cached, so a later trigger reactivates the same panel instead of adding
    /// a second one.
    /// </summary>
    private UIPanel _SummonKeyPanel;
    private UIPanel _MisclickPanel;

    /// <summary>
    /// Limits the key-shop failsafe analytics event to one send per session, while the panel itself
    /// may pop several times.
    /// </summary>
    private bool _keyFailsafeShownOnce;

    #endregion

    public bool adjustControlOff;

    /// <summary>
    /// Both events start with an empty delegate, so CardTutorial_OnStepStart and
    /// CardTutorial_OnStepEnd can invoke them without a null check.
    /// </summary>
    public event Action StepStarted = delegate { };
    public event Action StepEnded = delegate { };
    public bool debugStepEvent;

    /// <summary>
    /// Shared between the static PlayAeonBackground coroutine and its EndAeonBackground callback.
    /// </summary>
    private static bool _BackgroundPlayed;

    /// <summary>
    /// Snapshot of currentTuto2Step taken during LookForCardDistribution. Analytics fire only when
    /// a step rises above this snapshot.
    /// </summary>
    private int lastStep;

    #region Unity methods

    /// <summary>
    /// Keeps only the first instance. A duplicate destroys its own GameObject and returns before
    /// touching any shared state.
    /// </summary>
    private void Awake()
    {
        if (_Instance != null && _Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            // The surviving instance is marked persistent and then reparented under the parent of
            // the resource manager's transform.
            IsTutorialRun = true;
            _Instance = this;
            DontDestroyOnLoad(gameObject);

            GameObject t_TowerContent = scr_ResourceManager.Instance.transform.parent.gameObject;
            if (t_TowerContent != null)
                transform.parent = t_TowerContent.transform;
        }

        // Only the surviving instance reaches this point. It caches the avatar and forces the
        // NoobMode difficulty for the tutorial.
        _AvatarScr = scr_GOList.Instance.GetCurrentAvatarScript();
        scr_GameManager.Instance.difficulty = Difficulty.NoobMode;

        // A saved controls stage is not played again: the loading panel goes and the card stage
        // starts in the lobby, where its saved progress is loaded.
        if (scr_DevManager.Instance.enableLoadAndSave && scr_SaveManager.instance.GetBool("ControlsTutorialCompleted", false))
        {
            SetSkipToCardTuto();
            scr_PanelManager.Instance.DeletePanel("StartTutoLoading");
            StartGameInCardsTutorialMode();
        }
    }

    private void Start()
    {
        // Skipping here means the controls coroutine never starts. The card stage is then driven
        // by external calls such as Init_CardTutorial.
        if (_SkipToCardTuto)
            return;

        StartCoroutine(StartControlsTutorial());
    }

    private void Update()
    {
        if (_SkipToCardTuto)
            return;

        // Cheat shortcut, active only in controls mode with cheatMode on. Each press of L starts
        // another FinishingControlsTutorialCo with the walk-out animation skipped.
        if (scr_GameManager.Instance.inTutorial == LoF.InTutorialEnum.ControlsTutorial && scr_DevManager.Instance.cheatMode)
        {
            if (Input.GetKeyDown(KeyCode.L))
                StartCoroutine(FinishingControlsTutorialCo(true));
        }

        if (scr_GameManager.Instance.inTutorial == LoF.InTutorialEnum.ControlsTutorial)
        {
            if (_ControlsTutoEnded)
                return;

            // Bounds guard for the 1-based index. With 6 phases, currentPhase 6 ticks phases[5],
            // while currentPhase 7 ticks nothing.
            if (phases.Count > currentPhase - 1)
                phases[currentPhase - 1].UpdatePhase();
        }
    }

    private void LateUpdate()
    {
        if (_SkipToCardTuto)
            return;

        // Runs in LateUpdate so this fixed yaw overrides any rotation set earlier in the same
        // frame.
        if (_ForceRotation)
            _AvatarScr.tr.rotation = Quaternion.Euler(new Vector3(0, 135, 0));
    }
    #endregion

    #region Music
    /// <summary>
    /// Waits 5 seconds of scaled time. Time.deltaTime is 0 while timeScale is 0, so a pause
    /// stretches the wait.
    /// </summary>
    IEnumerator StartTutorialMusic()
    {
        float t_Timer = 0;

        while (t_Timer < 5)
        {
            t_Timer += Time.deltaTime;
            yield return null;
        }

        LoF_AudioManager.Instance.Play_TutorialMusic(0);
    }

    /// <summary>
    /// Static coroutine that finishes only after the video's end callback has run. Because it is
    /// static, it can be yielded from code that holds no manager instance.
    /// </summary>
    public static IEnumerator PlayAeonBackground()
    {
        // Reset first, so that a true left over from an earlier playback does not end the wait
        // loop at once.
        _BackgroundPlayed = false;
        FateData t_Data = FateManager.Instance.GetCharacterBackground(LoF.CharacterEnum.Aeon);
        scr_GameManager.Instance.StartCoroutine(scr_FateVideoManager.Instance.PlayFate(t_Data.videoIndex, 0f, EndAeonBackground));
        // The watched flag and the analytics view are recorded as soon as playback starts, not
        // when it ends.
        scr_SaveManager.instance.SetBool(t_Data.uniqueName + "_Watched", true);
        scr_Analytic.Instance.FateView(t_Data.uniqueName);

        while (!_BackgroundPlayed)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Handed to PlayFate as the end action. When it runs, it unregisters itself from
    /// scr_VideoManager's end-video delegates and releases the wait in PlayAeonBackground.
    /// </summary>
    private static void EndAeonBackground()
    {
        scr_VideoManager.Instance.Remove_EndVideo_DelegateAction(EndAeonBackground);
        _BackgroundPlayed = true;
    }
    #endregion

    #region ControlsTutoMethods
    /// <summary>
    /// The order matters: spawn the avatar, wait for input, set up the HUD, wait for the start
    /// signal, switch into controls mode and only then start the first phase.
    /// </summary>
    protected virtual IEnumerator StartControlsTutorial()
    {
        //Needed For Loading Panels
        scr_PanelManager.Instance.GetOrAddPanel("Tuto");

        // Asks the pooler to make sure its minimum pooled objects exist before the avatar spawns.
        scr_Pooler.instance.EnsureMinimums(1, true);

        // SpawnAvatar also pauses controllers, and the loop below waits until scr_UserInput no
        // longer reports its controls as paused.
        SpawnAvatar();

        while (scr_UserInput.Instance.GetControlsArePaused())
        {
            yield return null;
        }

        // Controllers stay paused through HUD setup and are only resumed on the last line, once
        // the phases have started.
        scr_UserInput.Instance.PauseControllers();

        scr_PanelManager.Instance.GetOrAddPanel("Level");
        scr_PanelManager.Instance.HideGamePlayUIPanel(true);
        scr_PanelManager.Instance.UnhideGamePlayUIPanel();

        // The basic attack stays suspended going into the first phase;
        // StartGameInCardsTutorialModeCo lifts it with the other suspends.
        scr_UserInput.Instance.SetBasicAttackSuspend(true);

        // force controller hidden at the beginning
        scr_GOList.Instance.GetController("RightController").GetComponent<ControllerScript>().Hidden = true;
        scr_GOList.Instance.GetController("LeftController").GetComponent<ControllerScript>().Hidden = true;

        scr_GOList.Instance.GetController("RightController").GetComponent<ControllerScript>().Hide(false);
        scr_GOList.Instance.GetController("LeftController").GetComponent<ControllerScript>().Hide(false);

        // A one-second delay, then the coroutine blocks until some other code sets
        // canStartControlsTutorial.
        yield return new WaitForSeconds(1f);

        while(!canStartControlsTutorial)
        {
            yield return null;
        }

        // The loading panel is removed only after the start signal, so it covers everything set up
        // above.
        scr_PanelManager.Instance.DeletePanel("StartTutoLoading");

        scr_PanelManager.Instance.EnableBlackScreen(false, 1f);
        
        ControlsPrefManager.Instance.ResetControlsValue();

        // Until this mode is set, Update does not tick phases and StartNextPhase_ControlsPhase
        // ignores calls.
        scr_GameManager.Instance.inTutorial = LoF.InTutorialEnum.ControlsTutorial;

        // The controls stage starts with no powers, whatever the avatar carried in.
        if (scr_GOList.Instance.GetCurrentAvatarScript().powers > 0)
            scr_GOList.Instance.GetCurrentAvatarScript().powers = 0;

        scr_OffScreen_Indicator_Manager.Instance.gameObject.SetActive(true);

        // Starts whichever phase currentPhase was set to in the inspector, still using the 1-based
        // index.
        phases[currentPhase - 1].StartPhase();

        // Enemies belonging to phases 2 and 4 are activated here, at the start of the whole
        // tutorial, rather than when those phases begin.
        for (int  t_I =0; t_I < ((scr_Tutorial_Phase2)phases[1]).nmeList.Count ; t_I++)
        {
            ((scr_Tutorial_Phase2)phases[1]).nmeList[t_I].gameObject.SetActive(true);
        }

        for (int t_I = 0; t_I < ((scr_Tutorial_Phase4)phases[3]).nmeList.Count; t_I++)
        {
            ((scr_Tutorial_Phase4)phases[3]).nmeList[t_I].gameObject.SetActive(true);
        }

        scr_UserInput.Instance.ResumeControllers();
    }

    /// <summary>
    /// Flattens the spawner position onto y = 0: a spawner at (4, 2, 7) places the avatar at (4, 0,
    /// 7). Controllers are left paused for the caller.
    /// </summary>
    protected void SpawnAvatar()
    {
        Vector3 t_SpawnPosition = new Vector3(avatarSpawner.transform.position.x, 0, avatarSpawner.transform.position.z);
        scr_GOList.Instance.GetPlayerScript().EnableChar(true);
        scr_GOList.Instance.GetCurrentAvatarScript().tr.position = t_SpawnPosition;
        scr_GOList.Instance.GetCameraScript().SetForLevel();
        scr_UserInput.Instance.PauseControllers();
    }

    /// <summary>
    /// Advances to the next phase only while in controls mode. It has no upper bound check, so the
    /// caller must not advance past the last entry in phases.
    /// </summary>
    public void StartNextPhase_ControlsPhase()
    {
        if (scr_GameManager.Instance.inTutorial != LoF.InTutorialEnum.ControlsTutorial)
            return;

        // The old phase ends before the index moves on, so EndPhase still runs on the outgoing
        // phase object.
        phases[currentPhase - 1].EndPhase();

        currentPhase++;

        phases[currentPhase - 1].StartPhase();

        // Counters are zeroed after StartPhase, so any counter value written during StartPhase
        // does not survive.
        ResetVarForPhaseStart_ControlsTutorial();
    }

    public void ManageHUDForThisPhase_ControlsTutorial()
    {
        phases[currentPhase - 1].ManageLevelHUD();
    }

    private void ResetVarForPhaseStart_ControlsTutorial()
    {
        amountOfGlyphShootedThisPhase = 0;
        amountOfMobilityShootedThisPhase = 0;
        amountOfNmesKilledThisPhase = 0;
        amountOfSucceededGlyphThisPhase = 0;
        amountOfSucceededShadowWalkThisPhase = 0;
        amountOfBasicShootedThisPhase = 0;
        totalNmesThisPhase = 0;
    }

    /// <summary>
    /// Records completion only for phases 3 and 6 and zone indices 1 and 2; every other combination
    /// is ignored. For example, phase 6 with index 2 sets _AggroZone2_Phase6_Completed.
    /// </summary>
    public virtual void SetAggroCompletedForControlsTutorial(int aggroIndex)
    {
        switch (currentPhase)
        {
            case 3:
                switch (aggroIndex)
                {
                    case 1:
                        _AggroZone1_Phase3_Completed = true;
                        break;
                    case 2:
                        _AggroZone2_Phase3_Completed = true;
                        break;
                    default:
                        break;
                }
                break;
            case 6:
                switch (aggroIndex)
                {
                    case 1:
                        _AggroZone1_Phase6_Completed = true;
                        break;
                    case 2:
                        _AggroZone2_Phase6_Completed = true;
                        break;
                    default:
                        break;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Builds aggro zones from a text layout. Lines starting with "*" are skipped, and "* End of
    /// Topology" stops parsing after one frame. A data line is split on single spaces: token 0 is
    /// ignored, tokens 1–3 give an offset from tutorialRoom, token 4 gives N, then N groups of
    /// name, x, y, z follow. For example, "Z 1 0 2 1 A 0.5 0 3" creates one zone at room + (1, 0,
    /// 2) holding one entry at (0.5, 0, 3).
    /// </summary>
    public IEnumerator CreateAggroZonesForControlsTutorial(TextAsset zoneToCreate)
    {
        // Resets the static active-zone count on scr_AggroCylinder before any new zone is created.
        scr_AggroCylinder._CurrentActiveAggroAmount = 0;

        _RespawningAggro = true;

        if (zoneToCreate == null)
            Debug.Log("No roomTextAsset");

        StringReader t_reader = new StringReader(zoneToCreate.text);
        string t_line = string.Empty;

        // Reuses an existing "enemy_Root" or creates one. Its position is then reset to the origin
        // while zones are attached.
        GameObject t_NmeRoot = GameObject.Find("enemy_Root");
        if (!t_NmeRoot)
            t_NmeRoot = new GameObject("enemy_Root");
        t_NmeRoot.transform.position = Vector3.zero;

        // Zones from an earlier call, for example before a death, are destroyed before the new set
        // is built.
        if(_AggroZoneList.Count > 0)
        {
            DeleteAllAggroZonesInControlsTutorial(_AggroZoneList);
        }

        // Zone indices follow file order starting at 1. Phase completion flags and
        // _MyCurrentFirstAggro rely on this numbering.
        int t_AggroIndex = 1;

        // No frame is yielded until the end marker, so every zone before it is created within the
        // same frame.
        while ((t_line = t_reader.ReadLine()) != null)
        {
            if (t_line == "* End of Topology")
            {
                yield return null;
                break;
            }
            else if (t_line.StartsWith("*"))
            {
                continue;
            }
            else
            {
                List<string> t_argForAggZone = new List<string>();

                // A line needs at least 5 + 4N tokens, or the index reads below run past the end.
                string[] t_lineData = t_line.Split(' ');

                for (int t_I = 0; t_I < t_lineData.Length; t_I++)
                {
                    t_argForAggZone.Add(t_lineData[t_I]);
                }

                Vector3 t_AggZonePos = Vector3.zero;

                // Only the zone centre is offset by tutorialRoom's position. Enemy positions are
                // stored exactly as written in the file.
                t_AggZonePos.x = float.Parse(t_argForAggZone[1], CultureInfo.InvariantCulture) + tutorialRoom.transform.position.x;
                t_AggZonePos.y = float.Parse(t_argForAggZone[2], CultureInfo.InvariantCulture) + tutorialRoom.transform.position.y;
                t_AggZonePos.z = float.Parse(t_argForAggZone[3], CultureInfo.InvariantCulture) + tutorialRoom.transform.position.z;

                // The fallback prefab is written back into the field, so later calls skip the
                // lookup.
                if (!aggroZonePrefab)
                {
                    aggroZonePrefab = scr_ResourceManager.Instance.aggroZonePrefab;
                }

                // Every zone is spawned with a fixed rotation of 270 degrees around x.
                GameObject t_AggroZoneToSpawn = Instantiate(aggroZonePrefab, t_AggZonePos, Quaternion.Euler(270f, 0, 0)) as GameObject;

                scr_AggroCylinder t_AggroScript = t_AggroZoneToSpawn.GetComponent<scr_AggroCylinder>();
                _AggroZoneList.Add(t_AggroScript);

                //NME RELATED

                t_AggroScript.nmeListToSpawn = new List<AggroedNME>();

                // The enemy count is parsed again on every loop test. Entry i reads tokens 5 + 4i
                // through 8 + 4i.
                for (int t_I = 0; t_I < int.Parse(t_argForAggZone[4]); t_I++)
                {
                    AggroedNME t_nmeInfo = new AggroedNME();

                    t_nmeInfo.nameForLoading = t_argForAggZone[5 + (t_I * 4)];
                    t_nmeInfo.position = new Vector3(float.Parse(t_argForAggZone[6 + (t_I * 4)], CultureInfo.InvariantCulture), float.Parse(t_argForAggZone[7 + (t_I * 4)], CultureInfo.InvariantCulture), float.Parse(t_argForAggZone[8 + (t_I * 4)], CultureInfo.InvariantCulture));

                    t_AggroScript.nmeListToSpawn.Add(t_nmeInfo);

                    totalNmesThisPhase++;
                }

                // Zones are attached to the enemy root one by one. The root itself moves under
                // tutorialRoom only after parsing ends.
                t_AggroZoneToSpawn.transform.parent = t_NmeRoot.transform;

                // Receives the running zone count after each zone, so the last call it gets
                // carries the total.
                scr_PanelManager.Instance.GetOrAddPanel("Level").GetComponent<scr_AggroPanel>().SetAggroInfo(_AggroZoneList.Count);

                t_AggroScript.SetIndex(t_AggroIndex, this);

                if (t_AggroIndex == 1)
                    _MyCurrentFirstAggro = t_AggroScript;

                // Zones already completed in this phase are destroyed right after creation. A
                // respawn therefore rebuilds only the zones still left to clear.
                DestroyCompletedAggroZone(t_AggroIndex, t_AggroScript);

                t_AggroIndex++;
            }
        }
        // Reached both after the end marker and when the text simply runs out of lines.
        _RespawningAggro = false;

        t_NmeRoot.transform.parent = tutorialRoom.transform;
    }

    /// <summary>
    /// Chooses flags by the phase object's type, not by currentPhase. Phases of any other type
    /// never destroy zones here.
    /// </summary>
    protected virtual void DestroyCompletedAggroZone(int aggroIndex, scr_AggroCylinder aggroScript)
    {
        if (phases[currentPhase - 1] is scr_Tutorial_Phase3)
        {
            if (aggroIndex == 1 && _AggroZone1_Phase3_Completed)
                aggroScript.DestroyAggro();
            if (aggroIndex == 2 && _AggroZone2_Phase3_Completed)
                aggroScript.DestroyAggro();
        }
        else if (phases[currentPhase - 1] is scr_Tutorial_Phase6)
        {
            if (aggroIndex == 1 && _AggroZone1_Phase6_Completed)
                aggroScript.DestroyAggro();
            if (aggroIndex == 2 && _AggroZone2_Phase6_Completed)
                aggroScript.DestroyAggro();
        }
    }

    private void DeleteAllAggroZonesInControlsTutorial(List<scr_AggroCylinder> aggroList)
    {
        for (int t_I = 0; t_I < aggroList.Count; t_I++)
        {
            // Destroys each list entry in turn, then empties the list.
            Destroy(aggroList[t_I]);
        }
        aggroList.Clear();
    }

    /// <summary>
    /// Death sequence: go black, hide the adjust-controls button, stop sounds, wait half of
    /// deathDuration, mark the phase failed, clear ragdolls, aggro zones, enemies and projectiles,
    /// wait the other half, then add the game-over panel. FinishTutoControlsRestart is the matching
    /// restart step.
    /// </summary>
    public IEnumerator Tutorial_AvatarDeathInControlsTutorial()
    {
        scr_PanelManager.Instance.EnableBlackScreen(true);
        scr_PanelManager.Instance.GetPanel("Tuto").GetComponent<scr_PanelTutorial>().adjustControlsButton.SetActive(false);
        LoF_AudioUtilities.StopAllCurrentSounds();

        yield return new WaitForSeconds(deathDuration * 0.5f);

        List<scr_NmeMain> t_NmeList = scr_GOList.Instance.nmes;

        Debug.Log("NmeList is " + t_NmeList.Count);

        scr_OffScreen_Indicator_Manager.Instance.Reset();

        // The failed flag is set on the phase object before the restart, so ResetPhase can react
        // to it later.
        phases[currentPhase - 1].failed = true;

        scr_GOList.Instance.ClearRagdolls();

        List<GameObject> t_AggroList = scr_GOList.Instance.aggroZoneList;
        if (t_AggroList.Count > 0)
        {
            for (int t_I = 0; t_I < t_AggroList.Count; t_I++)
            {
                Destroy(t_AggroList[t_I]);
                // Yields one frame per destroyed zone, so clearing N zones spans N frames.
                yield return null;
            }
            scr_GOList.Instance.ClearAllAggroZoneFromList();
        }

        if (t_NmeList.Count > 0)
        {
            for (int t_I = 0; t_I < t_NmeList.Count; t_I++)
            {
                if (t_NmeList[t_I] != null)
                {
                    t_NmeList[t_I].AvatarDied();
                    // Destroyed by index into scr_GOList.Instance.nmes, after AvatarDied has been
                    // called on the same index.
                    Destroy(scr_GOList.Instance.nmes[t_I].gameObject);

                }
            }
            // Enemies and projectiles are cleared only when the enemy list was non-empty to begin
            // with.
            scr_GOList.Instance.nmes.Clear();
            scr_GOList.Instance.DeleteAllProjectile();
        }

        yield return new WaitForSeconds(deathDuration * 0.5f);

        scr_PanelManager.Instance.AddPanel("Tutorial_GameOver");
    }

    /// <summary>
    /// Fades back in, moves the avatar to the phase's respawn point, revives it, returns control
    /// and finally resets the phase.
    /// </summary>
    public void FinishTutoControlsRestart()
    {
        scr_PanelManager.Instance.EnableBlackScreen(false, 1f);

        Vector3 t_RespawnPosition = GetRespawnPoint();

        scr_GOList.Instance.GetCurrentAvatarScript().transform.position = t_RespawnPosition;
        scr_GOList.Instance.GetCurrentAvatarScript().Resurrect();
        scr_GOList.Instance.GetCurrentAvatarScript().SetBuyOutToOffIn(0.0f);
        scr_UserInput.Instance.ResumeControllers();
        scr_GOList.Instance.GetCurrentAvatarScript().PauseControls(false);

        LoF_AudioUtilities.PlaySFX(scr_GOList.Instance.GetCurrentAvatarScript().audioParameters.tutorial_Respawn);

        phases[currentPhase - 1].ResetPhase();
    }

    /// <summary>
    /// Only phase objects of types scr_Tutorial_Phase3 and scr_Tutorial_Phase6 supply a point. Any
    /// other phase respawns at Vector3.zero.
    /// </summary>
    protected virtual Vector3 GetRespawnPoint()
    {
        Vector3 t_RespawnPosition = Vector3.zero;

        if (phases[currentPhase - 1] is scr_Tutorial_Phase3)
            t_RespawnPosition = ((scr_Tutorial_Phase3)phases[currentPhase - 1]).respawnPoint.transform.position;
        else if (phases[currentPhase - 1] is scr_Tutorial_Phase6)
            t_RespawnPosition = ((scr_Tutorial_Phase6)phases[currentPhase - 1]).respawnPoint.transform.position;

        return t_RespawnPosition;
    }

    /// <summary>
    /// Each controller's steps array is indexed like phases, so it needs at least currentPhase
    /// entries.
    /// </summary>
    public void OnPhaseStart()
    {
        foreach (scr_TutorialGameobjectController t_GameobjectController in _ControlledGameobject)
        {
            bool t_Inthephase = t_GameobjectController.steps[currentPhase - 1];
            // SetActive is called only on a change, which avoids redundant activation toggles on
            // objects already in the right state.
            if(t_GameobjectController.gameObject.activeSelf != t_Inthephase)
            {
                t_GameobjectController.gameObject.SetActive(t_Inthephase);
            }
        }
    }

    /// <summary>
    /// Persists nothing unless the dev manager's enableLoadAndSave is on.
    /// SaveCardsTutorialCompleted follows the same rule.
    /// </summary>
    void SaveControlsTutorialCompleted()
    {
        if (!scr_DevManager.Instance.enableLoadAndSave)
            return;
        else
            scr_SaveManager.instance.SetBool("ControlsTutorialCompleted", true);
    }

    public void SaveCardsTutorialCompleted()
    {
        if (!scr_DevManager.Instance.enableLoadAndSave)
            return;
        else
            scr_SaveManager.instance.SetBool("CardsTutorialCompleted", true);
    }

    /// <summary>
    /// Keeps exactly one of the two collider sets active.
    /// </summary>
    public void SwitchCollider(bool switchToSet2)
    {
        levelColliderSet1.gameObject.SetActive(!switchToSet2);
        levelColliderSet2.gameObject.SetActive(switchToSet2);
    }

    public void HideHelpButton()
    {
        // Called by the ending phase while currentPhase is still its 1-based number.
        if (!phases[currentPhase - 1].showStartUpExplicativePanel)
            return;

        UIPanel t_TutoPanel = scr_PanelManager.Instance.GetPanel("Phase " + currentPhase);
        if (t_TutoPanel == null)
            return;

        t_TutoPanel.GetComponent<scr_PanelPhase>().HideHelpButton();
    }

    /// <summary>
    /// Stores input times in order; only their count is exposed.
    /// </summary>
    List<float> _TimedInput = new List<float>();

    public void AddTimedInput(float timeInput)
    {
        _TimedInput.Add(timeInput);
    }

    public int GetTimedInputCount()
    {
        return _TimedInput.Count;
    }

    #region In Game Methods

    public void UnpauseTutorial()
    {
        PauseTheTime(false);
    }

    /// <summary>
    /// Pauses or resumes gameplay. HUD groups are toggled only in controls mode: the glyph group
    /// after phase 3 on iOS-like devices, and the mobility group after phase 4. Resuming restores
    /// timeScale to the dev manager's debugTimeRatio rather than to 1.
    /// </summary>
    public void PauseTheTime(bool pause)
    {
        scr_PanelLevel t_PanelLevel = scr_PanelManager.Instance.GetPanelLevel();
        if (t_PanelLevel && scr_GameManager.Instance.inTutorial == LoF.InTutorialEnum.ControlsTutorial)
        {
            if (currentPhase > 3 && scr_PerformanceManager.instance.BehaveLikeIOS)
                t_PanelLevel.hudComponents.glyphRelated.SetActive(!pause);

            if (currentPhase > 4)
                t_PanelLevel.hudComponents.mobilityRelated.SetActive(!pause);
        }


        scr_GOList.Instance.GetCurrentAvatarScript().PauseControls(pause);
        Time.timeScale = pause ? 0f : scr_DevManager.Instance.debugTimeRatio;
    }

    /// <summary>
    /// Also registered as the end-of-video action by ShootIntroVideoCo, which is why the coroutine
    /// unregisters it.
    /// </summary>
    public void StartGameInCardsTutorialMode()
    {
        StartCoroutine(StartGameInCardsTutorialModeCo());
    }

    /// <summary>
    /// Moves the game from the controls stage to the lobby in card-tutorial mode, then restores
    /// full input and HUD once the level panel exists.
    /// </summary>
    private IEnumerator StartGameInCardsTutorialModeCo()
    {
        // Waiting until the end of the frame lets the calling frame, such as a video end callback,
        // finish first.
        yield return new WaitForEndOfFrame();

        SaveControlsTutorialCompleted();

        // Phase 0 marks the controls stage as over. The HelpingHands steps still accept 0
        // alongside 4.
        currentPhase = 0;
        // Reactivates the avatar that ShootIntroVideoCo may have deactivated.
        _AvatarScr.gameObject.SetActive(true);

        // Unregisters itself so that a later video end does not start card mode again.
        scr_VideoManager.Instance.Remove_EndVideo_DelegateAction(StartGameInCardsTutorialMode);
        LoF_AudioManager.Instance.Resume_CurrentMusic();
        LoF_AudioUtilities.PauseAllCurrentSounds(false);

        scr_GameManager.GoToLobbyFromTutorial();

        // Requires the current game state to be scr_Lobby after the transition, and waits on its
        // m_LobbyLoaded value.
        yield return ((scr_Lobby)scr_GameManager.Instance.currentGameState).m_LobbyLoaded;

        scr_UserInput.Instance.ResumeControllers();
        scr_UserInput.Instance.SetOffensiveSuspend(false, false);
        scr_UserInput.Instance.SetBasicAttackSuspend(false, false);
        scr_UserInput.Instance.SetGlyphsSuspend(false, false);
        scr_UserInput.Instance.SetMobilitySuspend(false, false);

        // The level panel may not exist yet after the lobby loads, so this polls once per frame
        // until it does.
        scr_PanelLevel t_PanelLvl = scr_PanelManager.Instance.GetPanelLevel();
        while (t_PanelLvl == null)
        {
            t_PanelLvl = scr_PanelManager.Instance.GetPanelLevel();
            yield return null;
        }

        t_PanelLvl.hudComponents.pauseButton.SetActive(true);
        t_PanelLvl.hudComponents.characterHead.SetActive(true);
        t_PanelLvl.hudComponents.topleftGameObject.SetActive(true);
        t_PanelLvl.hudComponents.bracketGameObject.SetActive(true);
        t_PanelLvl.hudComponents.lifeBarRoot.SetActive(true);
        t_PanelLvl.hudComponents.glyphRelated.SetActive(true);
        t_PanelLvl.hudComponents.mobilityRelated.SetActive(true);

        // Activated here and deactivated again in the last loop below, so these objects end up
        // inactive.
        for (int t_I = 0; t_I < t_PanelLvl.hudComponents.desactivateInTutorial.Count; t_I++)
        {
            t_PanelLvl.hudComponents.desactivateInTutorial[t_I].SetActive(true);
        }

        for (int t_I = 0; t_I < t_PanelLvl.hudComponents.resourcesMana.Count; t_I++)
        {
            t_PanelLvl.hudComponents.resourcesMana[t_I].SetActive(true);
        }
        // Element 3 of each resource list is hidden again, so each list needs at least four
        // entries.
        t_PanelLvl.hudComponents.resourcesMana[3].SetActive(false);

        for (int t_I = 0; t_I < t_PanelLvl.hudComponents.resourcesKey.Count; t_I++)
        {
            t_PanelLvl.hudComponents.resourcesKey[t_I].SetActive(true);
        }
        t_PanelLvl.hudComponents.resourcesKey[3].SetActive(false);

        for (int t_I = 0; t_I < t_PanelLvl.hudComponents.resourcesPower.Count; t_I++)
        {
            t_PanelLvl.hudComponents.resourcesPower[t_I].SetActive(true);
        }
        t_PanelLvl.hudComponents.resourcesPower[3].SetActive(false);

        for (int t_I = 0; t_I < t_PanelLvl.hudComponents.desactivateInTutorial.Count; t_I++)
        {
            t_PanelLvl.hudComponents.desactivateInTutorial[t_I].SetActive(false);
        }

        // Reloads the stored control settings, which StartControlsTutorial reset at the start of
        // the controls stage.
        ControlsPrefManager.Instance.TryLoadDataValue();
    }

    public void OnIntroNPCEnd()
    {
    }

    public void FinishingControlsTutorial()
    {
        StartCoroutine(FinishingControlsTutorialCo(false));
    }

    /// <summary>
    /// Ends the controls stage. Unless skipAnim is set, the avatar runs to the end dummy with
    /// inputs suspended, turns to a fixed yaw and plays the exit animation for 2.5 s. Then the
    /// screen fades to black, hints and blinking are cleared, starting resources are set and card
    /// mode begins.
    /// </summary>
    private IEnumerator FinishingControlsTutorialCo(bool skipAnim)
    {
        scr_GOList.Instance.GetCurrentAvatarScript().CancelTouchTarget();
        scr_PanelManager.Instance.GetPanel("Tuto").GetComponent<scr_PanelTutorial>().adjustControlsButton.SetActive(false);

        if (!skipAnim)
        {
            scr_UserInput.Instance.PauseControllers();
            scr_UserInput.Instance.SetOffensiveSuspend(true, false);
            scr_UserInput.Instance.SetBasicAttackSuspend(true, false);
            scr_UserInput.Instance.SetGlyphsSuspend(true, false);
            scr_UserInput.Instance.SetMobilitySuspend(true, false);

            _AvatarScr.SetOnMoveEvent(true);

            LoF_AudioUtilities.PlaySFX(scr_GOList.Instance.GetCurrentAvatarScript().audioParameters.tutorial_EndSequence);

            Vector3 t_StartingPos = _AvatarScr.tr.position;
            float t_LerpRate = 0f;

            // The blend grows by endLerpSpeed per second, so a speed of 0.5 takes about 2 s. The
            // loop stops once the value reaches 1, so the last position written is just short of
            // the dummy.
            while (t_LerpRate < 1f)
            {
                _AvatarScr.ChangeAnimationState(LoF.avatarAnimationStateEnum.FrontRun, false);
                _AvatarScr.tr.position = Vector3.Lerp(t_StartingPos, endTutorialDummyPosition.transform.position, t_LerpRate);
                t_LerpRate += endLerpSpeed * Time.deltaTime;
                yield return null;
            }

            // Rotation is pinned before the exit animation and released only after the black
            // screen.
            _ForceRotation = true;
            _AvatarScr.ChangeAnimationState(LoF.avatarAnimationStateEnum.ExitTutorial, false);

            yield return new WaitForSeconds(2.5f);
        }

        // Set before the fade, so Update stops ticking phases during it.
        _ControlsTutoEnded = true;

        // Waits on whatever EnableBlackScreen returns before cleanup continues.
        yield return scr_PanelManager.Instance.EnableBlackScreen(true, 1f);

        _ForceRotation = false;

        scr_PanelTutorial t_PanelTut = scr_PanelManager.Instance.GetOrAddPanel("Tuto").GetComponent<scr_PanelTutorial>();
        if (t_PanelTut._CanBlinkGlyphSquare)
            t_PanelTut.SetCanBlink_GlyphsSquare(false);
        if (t_PanelTut._CanBlinkMobilitySquare)
            t_PanelTut.SetCanBlink_MobilitySquare(false);

        scr_GOList.Instance.GetController("LeftController").GetComponent<ControllerScript>().SetCanBlink(false);
        scr_GOList.Instance.GetController("RightController").GetComponent<ControllerScript>().SetCanBlink(false);

        _AvatarScr.SetOnMoveEvent(false);

        scr_PanelManager.Instance.GetPanelLevel().hudComponents.lifeBarRoot.SetActive(false);

        // Resources are reset before infiniteCharge is turned off.
        _AvatarScr.SetStartingResource();
        _AvatarScr.infiniteCharge = false;

        // Destroys the object named "TutorialContainer", found by a name lookup over the scene.
        Destroy(GameObject.Find("TutorialContainer"));

        // Goes straight to card mode. The intro-video route through ShootIntroVideo is a separate
        // entry point.
        StartGameInCardsTutorialMode();
    }

    public void ShootIntroVideo()
    {
        // The video plays only while the saved "TutoNPCPlayed" flag is false; otherwise card mode
        // starts at once.
        if (!scr_SaveManager.instance.GetBool("TutoNPCPlayed", false, false))
            StartCoroutine(ShootIntroVideoCo());
        else
            StartGameInCardsTutorialMode();
    }

    public IEnumerator ShootIntroVideoCo()
    {
        LoF_AudioManager.Instance.StopAllMusic();
        // The avatar is hidden during the video and reactivated by StartGameInCardsTutorialModeCo.
        _AvatarScr.gameObject.SetActive(false);

        yield return null;

        // Registered before playback starts, so the end of the video triggers card mode.
        scr_VideoManager.Instance.Add_EndVideo_DelegateAction(StartGameInCardsTutorialMode);
        scr_VideoManager.Instance.PlayVideoByindex(true, 9);
    }

    /// <summary>
    /// Phase 1 shows the move particles, phase 2 shows the basic-attack particles, and phases 0 and
    /// 4 hide both. Each of these cases also clears the glyph helper FX, while any other phase
    /// value changes nothing.
    /// </summary>
    public void ActiveHandsFX(int phase)
    {
        scr_PanelTutorial t_PanelTut = scr_PanelManager.Instance.GetOrAddPanel("Tuto").GetComponent<scr_PanelTutorial>();

        switch (phase)
        {
            case 1:
                for (int t_I = 0; t_I < t_PanelTut.moveParticlesList.Count; t_I++)
                {
                    t_PanelTut.moveParticlesList[t_I].SetActive(true);
                }
                for (int t_I = 0; t_I < t_PanelTut.basicAttParticlesList.Count; t_I++)
                {
                    t_PanelTut.basicAttParticlesList[t_I].SetActive(false);
                }
                HelpingHands_GlyphFXActivation(false);
                break;
            case 2:
                for (int t_I = 0; t_I < t_PanelTut.moveParticlesList.Count; t_I++)
                {
                    t_PanelTut.moveParticlesList[t_I].SetActive(false);
                }
                for (int t_I = 0; t_I < t_PanelTut.basicAttParticlesList.Count; t_I++)
                {
                    t_PanelTut.basicAttParticlesList[t_I].SetActive(true);
                }
                HelpingHands_GlyphFXActivation(false);
                break;
            case 0:
            case 4:
                for (int t_I = 0; t_I < t_PanelTut.moveParticlesList.Count; t_I++)
                {
                    t_PanelTut.moveParticlesList[t_I].SetActive(false);
                }
                for (int t_I = 0; t_I < t_PanelTut.basicAttParticlesList.Count; t_I++)
                {
                    t_PanelTut.basicAttParticlesList[t_I].SetActive(false);
                }
                HelpingHands_GlyphFXActivation(false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Enabling only shows aeonHead and creates nothing. Disabling also destroys every glyph helper
    /// instance, with DestroyImmediate so the references are null again within the same frame.
    /// </summary>
    public void HelpingHands_GlyphFXActivation(bool enable)
    {
        scr_PanelTutorial t_PanelTut = scr_PanelManager.Instance.GetOrAddPanel("Tuto").GetComponent<scr_PanelTutorial>();

        t_PanelTut.aeonHead.SetActive(enable);

        if (!enable)
        {
            if (t_PanelTut.m_GlyphFx_A != null)
                DestroyImmediate(t_PanelTut.m_GlyphFx_A);
            if (t_PanelTut.m_TapTarget_A != null)
                DestroyImmediate(t_PanelTut.m_TapTarget_A);
            if (t_PanelTut.m_GlyphFX_B != null)
                DestroyImmediate(t_PanelTut.m_GlyphFX_B);
            if (t_PanelTut.m_TapTarget_B != null)
                DestroyImmediate(t_PanelTut.m_TapTarget_B);
            if (t_PanelTut.m_GlyphHead != null)
                DestroyImmediate(t_PanelTut.m_GlyphHead);
        }
    }

    /// <summary>
    /// Step 1 of the glyph helper sequence, allowed only in phase 4 or phase 0. Each step replaces
    /// an existing instance instead of stacking a new one, and parents the new one to its dummy so
    /// it follows that transform.
    /// </summary>
    public void HelpingHands_GlyphFXActivation_Step01()
    {
        if (currentPhase != 4 && currentPhase != 0)
            return;

        scr_PanelTutorial t_PanelTut = scr_PanelManager.Instance.GetOrAddPanel("Tuto").GetComponent<scr_PanelTutorial>();
        t_PanelTut.aeonHead.SetActive(true);

        if (t_PanelTut.m_GlyphFx_A != null)
            Destroy(t_PanelTut.m_GlyphFx_A);

        t_PanelTut.m_GlyphFx_A = Instantiate(t_PanelTut.glyphFx_A_Prefab, t_PanelTut.glyphFx_A_Dummy.position, t_PanelTut.glyphFx_A_Prefab.transform.rotation) as GameObject;
        t_PanelTut.m_GlyphFx_A.transform.parent = t_PanelTut.glyphFx_A_Dummy;
    }

    /// <summary>
    /// Step 2 removes FX A and shows tap target A.
    /// </summary>
    public void HelpingHands_GlyphFXActivation_Step02()
    {
        if (currentPhase != 4 && currentPhase != 0)
            return;

        scr_PanelTutorial t_PanelTut = scr_PanelManager.Instance.GetOrAddPanel("Tuto").GetComponent<scr_PanelTutorial>();
        t_PanelTut.aeonHead.SetActive(true);

        if (t_PanelTut.m_GlyphFx_A != null)
            Destroy(t_PanelTut.m_GlyphFx_A);

        if (t_PanelTut.m_TapTarget_A != null)
            Destroy(t_PanelTut.m_TapTarget_A);

        t_PanelTut.m_TapTarget_A = Instantiate(t_PanelTut.tapTarget_A_Prefab, t_PanelTut.tapTarget_A_Dummy.position, t_PanelTut.tapTarget_A_Prefab.transform.rotation) as GameObject;
        t_PanelTut.m_TapTarget_A.transform.parent = t_PanelTut.tapTarget_A_Dummy;
    }

    /// <summary>
    /// Step 3 replaces glyph FX B at its dummy.
    /// </summary>
    public void HelpingHands_GlyphFXActivation_Step03()
    {
        if (currentPhase != 4 && currentPhase != 0)
            return;

        scr_PanelTutorial t_PanelTut = scr_PanelManager.Instance.GetOrAddPanel("Tuto").GetComponent<scr_PanelTutorial>();
        t_PanelTut.aeonHead.SetActive(true);

        if (t_PanelTut.m_GlyphFX_B != null)
            Destroy(t_PanelTut.m_GlyphFX_B);

        t_PanelTut.m_GlyphFX_B = Instantiate(t_PanelTut.glyphFX_B_Prefab, t_PanelTut.glyphFX_B_Dummy.position, t_PanelTut.glyphFX_B_Prefab.transform.rotation) as GameObject;
        t_PanelTut.m_GlyphFX_B.transform.parent = t_PanelTut.glyphFX_B_Dummy;
    }

    /// <summary>
    /// Step 4 removes FX B, shows tap target B and adds the glyph head.
    /// </summary>
    public void HelpingHands_GlyphFXActivation_Step04()
    {
        if (currentPhase != 4 && currentPhase != 0)
            return;

        scr_PanelTutorial t_PanelTut = scr_PanelManager.Instance.GetOrAddPanel("Tuto").GetComponent<scr_PanelTutorial>();
        t_PanelTut.aeonHead.SetActive(true);

        if (t_PanelTut.m_GlyphFX_B != null)
            Destroy(t_PanelTut.m_GlyphFX_B);

        if (t_PanelTut.m_TapTarget_B != null)
            Destroy(t_PanelTut.m_TapTarget_B);

        t_PanelTut.m_TapTarget_B = Instantiate(t_PanelTut.tapTarget_B_Prefab, t_PanelTut.tapTarget_B_Dummy.position, t_PanelTut.tapTarget_B_Prefab.transform.rotation) as GameObject;
        t_PanelTut.m_TapTarget_B.transform.parent = t_PanelTut.tapTarget_B_Dummy;

        if (t_PanelTut.m_GlyphHead != null)
            Destroy(t_PanelTut.m_GlyphHead);

        t_PanelTut.m_GlyphHead = Instantiate(t_PanelTut.glyphHead_Prefab, t_PanelTut.glyphHead_Dummy.position, t_PanelTut.glyphHead_Prefab.transform.rotation) as GameObject;
        t_PanelTut.m_GlyphHead.transform.parent = t_PanelTut.glyphHead_Dummy;
    }
    #endregion

    #endregion

    #region Card Tutorial Methods

    /// <summary>
    /// Has to run before Init_CardTutorial and every other card-stage call, all of which read
    /// m_CardTableForTuto.
    /// </summary>
    public void AssignDataForCardTableTutorial(scr_CardTableForTuto cardTableForTuto)
    {
        m_CardTableForTuto = cardTableForTuto;
        m_Step = 0;
    }

    /// <summary>
    /// Loads progress first, since that resizes m_TutoRoomsCompleted, then sets up table
    /// population, mobility and talents. It finally deals the table as a turn start.
    /// </summary>
    public void Init_CardTutorial()
    {
        TryLoadCardTutorialProgression();

        scr_DataManager.Instance.OverridingTablePopulationForTutorial();

        _AvatarScr.mobility.ResetStartingStatusForTutorial();
        _AvatarScr.mobility.RefreshStatus(false);
        // A saved jump purchase is re-applied after the mobility reset, which would otherwise
        // clear it.
        if(_DmgThroughBought)
            _AvatarScr.mobility.SetActive(_AvatarScr.mobility.dmgThrough, false, false);

        TalentTreeManager.Instance.Init();

        // A completed room 5 turns on the key check.
        if (m_TutoRoomsCompleted[5])
            SetCheckKey(true);
        
        StartCoroutine(LookForCardDistribution(false));
    }

    public void CardTutorial_OnStepStart(int nextStep)
    {
        // Subscribers run before m_Step changes, so during StepStarted they still see the previous
        // step.
        StepStarted();
        m_Step = nextStep;

        if (debugStepEvent)
            Debug.Log("Delegate Call :: Start Step");
    }

    public void CardTutorial_OnStepEnd()
    {
        StepEnded();
        // Progress is saved before dealing, so the distribution reads the freshly saved room
        // flags.
        SaveCardTutorialProgression();

        StartCoroutine(LookForCardDistribution(true));

        scr_PanelManager.Instance.GetOrAddPanel("Tuto").GetComponent<scr_PanelTutorial>().exitTutorial.SetActive(false);

        if (debugStepEvent)
            Debug.Log("Delegate Call :: End Step");
    }

    /// <summary>
    /// Same save-and-deal sequence as a step end, but without firing StepEnded.
    /// </summary>
    public void FinishedTalentCard()
    {
        SaveCardTutorialProgression();

        StartCoroutine(LookForCardDistribution(true));
    }

    /// <summary>
    /// Maps a room ID to a table slot: IDs above 2 drop by one, the result drops again if still
    /// above 7, and 13 is forced to 8. Traces: 2→2, 3→2, 4→3, 9→7, 13→8. Slot 8 exists only after
    /// save or load has resized the array to more than 8 entries.
    /// </summary>
    public bool GetCompletedStatus_CardsTutorialRoom(int roomID)
    {
        int t_IndexToLook = roomID;
        if (t_IndexToLook > 2)
            t_IndexToLook--;
        if (t_IndexToLook > 7)
            t_IndexToLook--;
        if (roomID == 13)
            t_IndexToLook = 8;

        return m_TutoRoomsCompleted[t_IndexToLook];
    }

    /// <summary>
    /// Marks the player so the exit prompt is not shown again, then forces the tutorial panel and
    /// its exit button active.
    /// </summary>
    public void ShowExitTutorial()
    {
        scr_GOList.Instance.GetPlayerScript().dontShowExitTutorial = true;

        GameObject t_TutoPanel = scr_PanelManager.Instance.GetOrAddPanel("Tuto").gameObject;

        if (!t_TutoPanel.activeInHierarchy)
            t_TutoPanel.SetActive(true);

        t_TutoPanel.GetComponent<scr_PanelTutorial>().exitTutorial.SetActive(true);
    }

    /// <summary>
    /// Caps the jump price so the player keeps enough mana for every shop item, with a floor of 0.
    /// Example: price 50, shop items 30 + 20, mana 80 → min(50, 30) = 30. With mana 40 the result
    /// is −10, clamped to 0.
    /// </summary>
    public int GetJumpPrice()
    {
        int t_Price = scr_DataManager.Instance.cardTutoData.jumpPrice;

        int t_PriceOfAllPowerBuy = 0;
        for (int t_I = 0; t_I < scr_DataManager.Instance.cardTutoData.shopItems.Count; t_I++)
        {
            t_PriceOfAllPowerBuy += scr_DataManager.Instance.cardTutoData.shopItems[t_I].price;
        }

        t_Price = Mathf.Min(t_Price, (scr_ResourceManager.Instance.GetResource(LoF.resourceType.Mana) - t_PriceOfAllPowerBuy));

        if (t_Price < 0)
            t_Price = 0;

        return t_Price;
    }

    public void SpawnLastHitManager()
    {
        // Does nothing once the manager has spawned or room 3 is completed.
        if (m_LastHitManagerAlreadySpawn || m_TutoRoomsCompleted[3])
            return;

        if (m_LastHitManager != null)
        {
            Debug.LogWarning("Problem with LastHitManager Instanciation");
            return;
        }

        // The flag is set before instantiation, so a repeated call within the same frame returns
        // early.
        m_LastHitManagerAlreadySpawn = true;

        // spawning the last hit manager
        m_LastHitManager = Instantiate(lastHitManager, Vector3.zero, Quaternion.identity) as GameObject;
        // As a child of this object, the manager is destroyed together with it in
        // DestroyTutoManager.
        m_LastHitManager.transform.parent = this.transform;
    }

    /// <summary>
    /// Tears down any running last-hit tutorial and its panel, then spawns a fresh manager. It
    /// skips m_LastHitManagerAlreadySpawn and only stops when room 3 is completed.
    /// </summary>
    public void ResetLastHitManager()
    {
        if (m_TutoRoomsCompleted[3])
            return;

        if (scr_LastHit_Tutorial_Manager.Instance != null) scr_LastHit_Tutorial_Manager.Instance.DestroyLastHitTuto();
        scr_PanelManager.Instance.DeletePanel("LastHit_Tuto");

        m_LastHitManager = Instantiate(lastHitManager, Vector3.zero, Quaternion.identity) as GameObject;
        m_LastHitManager.transform.parent = this.transform;
    }

    public void PopCardsTutorial_FirstRoomPanel()
    {
        StartCoroutine(PopCardsTutorial_FirstRoomPanelCo());
    }

    private IEnumerator PopCardsTutorial_FirstRoomPanelCo()
    {
        // Waits until the current room is active and has an enemy manager.
        while (scr_GOList.Instance.GetCurrentRoom() == null || !scr_GOList.Instance.GetCurrentRoom().activeSelf || scr_GOList.Instance.GetCurrentRoomEnemyManager() == null)
            yield return null;

        // Skipped when either flag says the first room is already done.
        if (!firstRoomTutoAlreadyCompleted && !m_TutoRoomsCompleted[0])
        {
            scr_Avatar t_AvaScr = scr_GOList.Instance.GetCurrentAvatarScript();
            
            float t_TimeToWait = 2.5f;
            float t_Timer = 0f;

            // For 2.5 s the avatar's controls are re-paused on any frame where something else has
            // unpaused them. After that, time itself is paused and the first-room panel is added.
            while(t_Timer < t_TimeToWait)
            {
                if(!t_AvaScr.GetOnPauseControls())
                {
                    t_AvaScr.PauseControls(true);
                }

                t_Timer += Time.deltaTime;

                yield return null;
            }

            PauseTheTime(true);

            scr_PanelManager.Instance.AddPanel("CardsTuto_FirstRoom", scr_PanelManager.Instance.GetOrAddPanel("Tuto").gameObject);
        }
    }

    public void PopCardsTutorial_BossRoomPanel()
    {
        StartCoroutine(PopCardsTutorial_BossRoomPanelCo());
    }

    private IEnumerator PopCardsTutorial_BossRoomPanelCo()
    {
        // Also waits until the enemy wave has launched.
        while (scr_GOList.Instance.GetCurrentRoom() == null
            || !scr_GOList.Instance.GetCurrentRoom().activeSelf
            || scr_GOList.Instance.GetCurrentRoomEnemyManager()  == null
            || !scr_GOList.Instance.GetCurrentRoomEnemyManager().enemyWaveLaunched)
        {
            yield return null;
        }

        if (!lastRoomTutoAlreadyCompleted && !m_TutoRoomsCompleted[4])
        {
            scr_Avatar t_AvaScr = scr_GOList.Instance.GetCurrentAvatarScript();

            // Two more frames pass before controls and time are paused. This coroutine adds no
            // panel itself.
            yield return null;
            yield return null;

            if (!t_AvaScr.GetOnPauseControls())
            {
                t_AvaScr.PauseControls(true);
            }

            PauseTheTime(true);
        }
    }

    public void AddStepPanel(int step)
    {
        // Step 0 shows no panel.
        if (step == 0)
            return;

        UIPanel t_PanelStep = null;
        // The index is stored before the card-table check, so a request made away from the table
        // can still be restored later by RestoreStepPanel.
        m_TutoStep_PanelIndex = step;

        if (scr_GameManager.Instance.currentGameState.currentLevelState == LoF.levelStateEnum.CardTable)
        {
            scr_PanelManager.Instance.UnhidePanel("Tuto");
            // Panel names are built from a fixed prefix plus the number: step 3 gives
            // "CardsTutorial_Step03". The panel is parented under the "Tuto" panel.
            string t_TutoPanelName = "CardsTutorial_Step0" + step;
            t_PanelStep = scr_PanelManager.Instance.AddPanel(t_TutoPanelName, scr_PanelManager.Instance.GetOrAddPanel("Tuto").gameObject);
        }
        else
            return;

        // The step 3 panel re-initialises its enable components every time it is added.
        switch (step)
        {
            case 3:
                scr_Tutorial_CardsStep03_EnableComponent[] t_ScriptList = t_PanelStep.GetComponentsInChildren<scr_Tutorial_CardsStep03_EnableComponent>();
                for (int t_I = 0; t_I < t_ScriptList.Length; t_I++)
                {
                    t_ScriptList[t_I].ReInit();
                }
                break;
            default:
                break;
        }
    }

    public void RestoreStepPanel()
    {
        if (m_TutoStep_PanelIndex == 0)
            return;

        if (scr_GameManager.Instance.currentGameState.currentLevelState != LoF.levelStateEnum.CardTable)
            return;

        // Runs only at the card table and only when a panel index is stored.
        StartCoroutine(RestoreStepPanelCo());
    }

    private IEnumerator RestoreStepPanelCo()
    {
        // One frame later the panel is re-shown if it still exists, or rebuilt through
        // AddStepPanel if it was deleted.
        yield return null;

        scr_PanelManager.Instance.UnhidePanel("Tuto");
        string t_PanelToGet = "CardsTutorial_Step0" + m_TutoStep_PanelIndex;
        UIPanel t_Panel = scr_PanelManager.Instance.GetPanel(t_PanelToGet);
        if(t_Panel == null)
        {
            AddStepPanel(m_TutoStep_PanelIndex);
            yield break;
        }

        scr_PanelManager.Instance.UnhidePanel(t_PanelToGet);

        // Step 3 also shows the key resources again, with element 3 hidden, and re-initialises its
        // components.
        switch (m_TutoStep_PanelIndex)
        {
            case 3:
                scr_PanelLevel t_PanelLvl = scr_PanelManager.Instance.GetPanelLevel();
                for (int t_I = 0; t_I < t_PanelLvl.hudComponents.resourcesKey.Count; t_I++)
                {
                    t_PanelLvl.hudComponents.resourcesKey[t_I].SetActive(true);
                }
                t_PanelLvl.hudComponents.resourcesKey[3].SetActive(false);

                scr_Tutorial_CardsStep03_EnableComponent[] t_ScriptList = t_Panel.GetComponentsInChildren<scr_Tutorial_CardsStep03_EnableComponent>();
                for (int t_I = 0; t_I < t_ScriptList.Length; t_I++)
                {
                    t_ScriptList[t_I].ReInit();
                }
                break;
            default:
                break;
        }
    }

    public void DeleteCurrentStepPanel()
    {
        if (m_TutoStep_PanelIndex == 0)
            return;

        // Deletes every step panel up to the stored index: index 3 removes Step01, Step02 and
        // Step03. The stored index itself is left unchanged.
        for (int t_I = 1; t_I <= m_TutoStep_PanelIndex; t_I++)
        {
            string t_TutoPanelName = "CardsTutorial_Step0" + t_I;
            scr_PanelManager.Instance.DeletePanel(t_TutoPanelName);
        }
    }

    /// <summary>
    /// Only during the last-hit tutorial, and only while its challenge is not yet succeeded, does
    /// the help panel pop again.
    /// </summary>
    public void TryRestoreHelpButton()
    {
        if (m_IsLastHitTuto && !scr_LastHit_Tutorial_Manager.Instance.challengeIsSucceed)
        {
            StartCoroutine(scr_LastHit_Tutorial_Manager.Instance.PopHelpPanel(true));
        }
    }

    /// <summary>
    /// The exit panel is shown again once at least one boss rune has been found.
    /// </summary>
    public void TryRestoreExitPanel()
    {
        if(scr_GameManager.bossRuneFound > 0)
        {
            scr_PanelManager.Instance.UnhidePanel("TutorialExit");
        }
    }

    /// <summary>
    /// Marks the room in both places: the completed array and the card's own visited, enterable and
    /// grey state.
    /// </summary>
    public void SetRoomCompleted(int room)
    {
        m_TutoRoomsCompleted[room] = true;

        m_CardTableForTuto.cards[room].config.visited = true;
        m_CardTableForTuto.cards[room].config.enterable = false;
        m_CardTableForTuto.cards[room].BecomeGrey();
    }

    private void SaveCardTutorialProgression()
    {
        // Skipped entirely when saving is disabled, including the array rebuild below.
        if (!scr_DevManager.Instance.enableLoadAndSave)
            return;

        Boomlagoon.JSON.JSONObject t_Json = new Boomlagoon.JSON.JSONObject();

        // The array is rebuilt from each card's visited flag, so the cards are the source of truth
        // when saving.
        m_TutoRoomsCompleted = new bool[m_CardTableForTuto.cards.Count];
        for(int t_I = 0; t_I < m_TutoRoomsCompleted.Length; t_I++)
        {
            bool t_VisitedStatut = m_CardTableForTuto.cards[t_I].config.visited;
            t_Json.Add("TutoRoom_" + t_I, t_VisitedStatut);

            m_TutoRoomsCompleted[t_I] = t_VisitedStatut;
        }

        // Stores whether the dmgThrough mobility is currently Active as "JumpBought".
        t_Json.Add("JumpBought", new Boomlagoon.JSON.JSONValue(_AvatarScr.mobility.dmgThrough.currentStatus == LoF.aptitudeStateEnum.Active));

        t_Json.Add("WentInShop", new Boomlagoon.JSON.JSONValue(m_WentInShop));
        t_Json.Add("AlreadyGotKeyFromShop", new Boomlagoon.JSON.JSONValue(m_AlreadyGotKeyFromShop));

        // All card-stage progress lives under one save key as a JSON object.
        scr_SaveManager.instance.SetJson("CardTutorial_CompletedRooms", t_Json);
    }

    /// <summary>
    /// Restores the saved room flags and shop state, then derives currentTuto2Step and grants
    /// anything earlier progress implies.
    /// </summary>
    private void TryLoadCardTutorialProgression()
    {
        if (!scr_DevManager.Instance.enableLoadAndSave)
            return;

        Boomlagoon.JSON.JSONObject t_Json = scr_SaveManager.instance.GetJson("CardTutorial_CompletedRooms");
        // With no saved JSON, the array keeps its current contents.
        if (t_Json != null)
        {
            m_TutoRoomsCompleted = new bool[m_CardTableForTuto.cards.Count];
            for (int t_I = 0; t_I < m_TutoRoomsCompleted.Length; t_I++)
            {
                bool t_VisitedStatut = t_Json.GetBoolean("TutoRoom_" + t_I);

                m_TutoRoomsCompleted[t_I] = t_VisitedStatut;
                // A completed room's card is greyed and closed again, as SetRoomCompleted left it.
                if (t_VisitedStatut)
                    SetRoomCompleted(t_I);
            }

            if (t_Json.ContainsKey("JumpBought") && t_Json.GetBoolean("JumpBought"))
                _DmgThroughBought = true;

            if (t_Json.ContainsKey("WentInShop") && t_Json.GetBoolean("WentInShop"))
                m_WentInShop = true;

            if (t_Json.ContainsKey("AlreadyGotKeyFromShop") && t_Json.GetBoolean("AlreadyGotKeyFromShop"))
                m_AlreadyGotKeyFromShop = true;
        }

        // Checks run from the highest priority down: room 4 with no boss rune gives 5, room 3
        // gives 4, room 1 or 2 gives 2, room 0 gives 1. For example, rooms 0 and 1 completed give
        // step 2.
        if (m_TutoRoomsCompleted[4] && scr_GameManager.bossRuneFound == 0)
        {
            currentTuto2Step = 5;
            scr_GOList.Instance.GetPlayerScript().dontShowExitTutorial = true;
        }
        else if (m_TutoRoomsCompleted[3])
            currentTuto2Step = 4;
        else if (m_TutoRoomsCompleted[1] || m_TutoRoomsCompleted[2])
            currentTuto2Step = 2;
        else if (m_TutoRoomsCompleted[0])
            currentTuto2Step = 1;

        // Clearing room 4 grants the snipe relic.
        if (m_TutoRoomsCompleted[4])
        {
            _AvatarScr.relics.SetActive(_AvatarScr.relics.relicSnipe, true, 1);
        }

        // A key bought from the shop is restored as exactly one key while room 4 is not yet
        // completed.
        if (m_AlreadyGotKeyFromShop && !m_TutoRoomsCompleted[4])
            scr_GOList.Instance.GetCurrentAvatarScript().keys = 1;
    }

    /// <summary>
    /// Puts cards on the table in line with progress. endRoom false means a turn start, such as a
    /// fresh init, which deals everything unlocked so far. endRoom true follows a finished room and
    /// deals only the next batch. Each card is added to the unlock queue at most once, through
    /// _CardOnTable.
    /// </summary>
    private IEnumerator LookForCardDistribution(bool endRoom)
    {
        // Raised for the whole routine so DelayedCheckForKey waits until dealing has finished.
        cardTableShuffling = true;
        bool isIOS = scr_PerformanceManager.instance.BehaveLikeIOS;

        yield return new WaitForSeconds(0.5f);

        // Runs the key check only if the shop was visited and the shop key has not been obtained.
        if (m_WentInShop && !m_AlreadyGotKeyFromShop)
            CheckForKey();

        int l_StepToAdd = 0;
        // Card 0 is always on the table. Step panel 1 stays queued until room 0 is completed.
        if (!_CardOnTable[0])
        {
            m_CardTableForTuto.AddCardToUnlock(0);
            _CardOnTable[0] = true;
        }
        if (!m_TutoRoomsCompleted[0])
            l_StepToAdd = 1;

        // Each later analytics call fires only if Mathf.Max raised the step above this snapshot.
        // It passes one of two values depending on BehaveLikeIOS.
        lastStep = currentTuto2Step;

        if (m_TutoRoomsCompleted[0])
        {
            // Completing room 0 opens cards 1 and 2 and moves the step panel to 2.
            currentTuto2Step = Mathf.Max(1, currentTuto2Step);

            if (currentTuto2Step > lastStep)
                scr_Analytic.Instance.TutorialLastStep(isIOS ? 7 : 5);

            if (!_CardOnTable[1])
            {
                m_CardTableForTuto.AddCardToUnlock(1);
                _CardOnTable[1] = true;
            }
            if (!_CardOnTable[2])
            {
                m_CardTableForTuto.AddCardToUnlock(2);
                _CardOnTable[2] = true;
            }

            l_StepToAdd = 2;
        }

        // Completing room 1 or room 2 moves the step panel to 3 and starts counting misclicks.
        if (m_TutoRoomsCompleted[1] || m_TutoRoomsCompleted[2])
        {
            currentTuto2Step = Mathf.Max(2, currentTuto2Step);

            if (currentTuto2Step > lastStep)
                scr_Analytic.Instance.TutorialLastStep(isIOS ? 8 : 6);

            l_StepToAdd = 3;
            // From this point, card clicks can count toward the misclick failsafe.
            m_CanCountFalseCardClick = true;
            

            // At the end of the first of rooms 1 or 2, the other card is greyed and marked
            // completed, then saved. If room 1 was done, card 2 closes; if room 2 was done, card 1
            // closes.
            if (endRoom && !m_TrickyPartPassed)
            {
                if (m_TutoRoomsCompleted[1])
                {
                    m_CardTableForTuto.cards[2].config.enterable = false;
                    m_CardTableForTuto.cards[2].config.visited = true;
                    m_CardTableForTuto.cards[2].BecomeGrey();
                    m_TutoRoomsCompleted[2] = true;
                    _CardOnTable[2] = true;
                }
                else if (m_TutoRoomsCompleted[2])
                {
                    m_CardTableForTuto.cards[1].config.enterable = false;
                    m_CardTableForTuto.cards[1].config.visited = true;
                    m_CardTableForTuto.cards[1].BecomeGrey();
                    m_TutoRoomsCompleted[1] = true;
                    _CardOnTable[1] = true;
                }

                SaveCardTutorialProgression();

                m_TrickyPartPassed = true;
            }
            else if (!endRoom)
            {
                // On a turn start, card 2 is greyed whichever of the two rooms was completed.
                m_CardTableForTuto.cards[2].config.enterable = false;
                m_CardTableForTuto.cards[2].config.visited = true;
                m_CardTableForTuto.cards[2].BecomeGrey();
                m_TrickyPartPassed = true;
            }

            // Room 1 opens card 3 and shows the power and key HUD, with element 3 hidden.
            if (m_TutoRoomsCompleted[1] && !_CardOnTable[6])
            {
                m_CardTableForTuto.AddCardToUnlock(3);
                _CardOnTable[6] = true;

                scr_PanelLevel t_PanelLvl = scr_PanelManager.Instance.GetPanelLevel();
                for (int t_I = 0; t_I < t_PanelLvl.hudComponents.resourcesPower.Count; t_I++)
                {
                    t_PanelLvl.hudComponents.resourcesPower[t_I].SetActive(true);
                }
                t_PanelLvl.hudComponents.resourcesPower[3].SetActive(false);
                for (int t_I = 0; t_I < t_PanelLvl.hudComponents.resourcesKey.Count; t_I++)
                {
                    t_PanelLvl.hudComponents.resourcesKey[t_I].SetActive(true);
                }
                t_PanelLvl.hudComponents.resourcesKey[3].SetActive(false);
            }

            // Room 2 opens card 5 with the same HUD reveal.
            if (m_TutoRoomsCompleted[2] && !_CardOnTable[4])
            {
                m_CardTableForTuto.AddCardToUnlock(5);
                _CardOnTable[4] = true;

                scr_PanelLevel t_PanelLvl = scr_PanelManager.Instance.GetPanelLevel();
                for (int t_I = 0; t_I < t_PanelLvl.hudComponents.resourcesPower.Count; t_I++)
                {
                    t_PanelLvl.hudComponents.resourcesPower[t_I].SetActive(true);
                }
                t_PanelLvl.hudComponents.resourcesPower[3].SetActive(false);
                for (int t_I = 0; t_I < t_PanelLvl.hudComponents.resourcesKey.Count; t_I++)
                {
                    t_PanelLvl.hudComponents.resourcesKey[t_I].SetActive(true);
                }
                t_PanelLvl.hudComponents.resourcesKey[3].SetActive(false);
            }

            // Room 6 clears the upgrade from card 6, raises the step to 3 and queues card 7.
            if (m_TutoRoomsCompleted[6])
            {
                m_CardTableForTuto.cards[6].config.enterable = false;
                m_CardTableForTuto.cards[6].config.visited = true;
                m_CardTableForTuto.cards[6].config.containUpgrade = false;

                currentTuto2Step = Mathf.Max(3, currentTuto2Step);

                if (currentTuto2Step > lastStep)
                    scr_Analytic.Instance.TutorialLastStep(isIOS ? 9 : 7);

                m_CardTableForTuto.AddCardToUnlock(7);
            }

            // Room 3 opens card 11 once.
            if (m_TutoRoomsCompleted[3] && !_CardOnTable[5])
            {
                m_CardTableForTuto.AddCardToUnlock(11);
                _CardOnTable[5] = true;
            }

            // Room 4 unlocks card 4 as a visited card, raises the step to 4 and queues card 9.
            if (m_TutoRoomsCompleted[4])
            {
                m_CardTableForTuto.cards[4].config.locked = false;
                m_CardTableForTuto.cards[4].config.enterable = false;
                m_CardTableForTuto.cards[4].config.visited = true;

                currentTuto2Step = Mathf.Max(4, currentTuto2Step);

                if (currentTuto2Step > lastStep)
                    scr_Analytic.Instance.TutorialLastStep(isIOS ? 10 : 8);

                m_CardTableForTuto.AddCardToUnlock(9);
            }
        }


        // A turn start deals from 0 up to a progress-based bound: 1 when fresh, 3 after room 0, 8
        // after room 1 or room 2. It marks every batch up to that bound as dealt.
        if (!endRoom) //Turn Start
        {
            int l_LastIndex = 1;

            m_Set1Distributed = true;

            if (m_TutoRoomsCompleted[0])
            {
                l_LastIndex = 3;
                m_Set2Distributed = true;
            }
            if (m_TutoRoomsCompleted[1] || m_TutoRoomsCompleted[2])
            {
                l_LastIndex = 8;
                m_Set3Distributed = true;
            }

            yield return StartCoroutine(m_CardTableForTuto.DistributeCardsCo(0, l_LastIndex));
            yield return new WaitForSeconds(0.5f);
        }
        else //Turn End
        {
            // At a room end, only the next batch not yet dealt is dealt: (0, 1), then (1, 3), then
            // (3, 8).
            if (!m_TutoRoomsCompleted[0] && !m_Set1Distributed)
            {
                yield return StartCoroutine(m_CardTableForTuto.DistributeCardsCo(0, 1));
                yield return new WaitForSeconds(0.5f);

                m_Set1Distributed = true;
            }
            else if (m_TutoRoomsCompleted[0] && !m_TutoRoomsCompleted[1] && !m_TutoRoomsCompleted[2] && !m_Set2Distributed)
            {
                yield return StartCoroutine(m_CardTableForTuto.DistributeCardsCo(1, 3));
                yield return new WaitForSeconds(0.5f);

                m_Set2Distributed = true;
            }
            else if (m_TutoRoomsCompleted[1] || m_TutoRoomsCompleted[2])
            {
                if (!m_Set3Distributed)
                {
                    yield return StartCoroutine(m_CardTableForTuto.DistributeCardsCo(3, 8));
                    yield return new WaitForSeconds(0.5f);

                    m_Set3Distributed = true;
                }
            }
        }

        // Copies the completed flags back onto the cards, overriding any visited state set earlier
        // in this routine.
        for (int t_I = 0; t_I < m_TutoRoomsCompleted.Length; t_I++)
        {
            m_CardTableForTuto.cards[t_I].config.visited = m_TutoRoomsCompleted[t_I];
        }

        m_CardTableForTuto.UnlockCards(false);
        // Waits until the table reports that no cards remain to unlock, and only then shows the
        // step panel.
        while (m_CardTableForTuto.cardsYetUnlocked > 0)
            yield return null;

        AddStepPanel(l_StepToAdd);

        // The first pass with room 7 completed and no boss rune records a rune, refreshes the
        // tower's return button and raises the step to 6.
        if (m_TutoRoomsCompleted[7] && scr_GameManager.bossRuneFound == 0)
        {
            scr_GameManager.bossRuneFound++;
            scr_PanelManager.Instance.Get3DKit("TowerTutorial").GetComponentInChildren<scr_Button_ReturnLobby>().ForceCheckActivation();

            currentTuto2Step = Mathf.Max(6, currentTuto2Step);

            if (currentTuto2Step > lastStep)
                scr_Analytic.Instance.TutorialLastStep(isIOS ? 12 : 10);
        }

        // Shows the key effect while room 5 is completed and at least one key is held.
        if (m_TutoRoomsCompleted[5] && scr_ResourceManager.Instance.GetResource(LoF.resourceType.Key) > 0)
        {
            scr_PanelManager.Instance.GetOrAddPanel("Tuto").GetComponent<scr_PanelTutorial>().CreateKeyFX();
        }

        cardTableShuffling = false;
    }

    public bool CanCountFalseClick()
    {
        return m_CanCountFalseCardClick;
    }

    /// <summary>
    /// Clicks made during card translation are ignored. At the threshold, with room 3 not
    /// completed, the misclick panel is created under the "Tuto" panel or reactivated, and
    /// analytics fire only the first time.
    /// </summary>
    public void AddFalseClick()
    {
        if (scr_PanelManager.Instance.onCardTranslation)
            return;

        m_FalseCardClickAmount++;

        if (m_FalseCardClickAmount >= falsecardClick_NeededToDisplayFailSafePanel && !m_TutoRoomsCompleted[3])
        {
            if (!m_MisclickPanel_AlreadyPopped)
                scr_Analytic.Instance.TutorialFailsafeTrigger("CardTuto-Misclick");

            if (_MisclickPanel == null || _MisclickPanel.Equals(null))
                _MisclickPanel = scr_PanelManager.Instance.AddPanel("Tutorial_FailSafe_Misclick", scr_PanelManager.Instance.GetOrAddPanel("Tuto").gameObject);
            else
                _MisclickPanel.gameObject.SetActive(true);

            m_MisclickPanel_AlreadyPopped = true;
        }

        // The count restarts from zero while the panel is shown.
        if (_MisclickPanel != null && _MisclickPanel.gameObject.activeSelf)
            m_FalseCardClickAmount = 0;
    }

    /// <summary>
    /// Does nothing once the shop key has been obtained.
    /// </summary>
    public void CheckForKey()
    {
        if (m_AlreadyGotKeyFromShop)
            return;

        StartCoroutine(DelayedCheckForKey());
    }

    private IEnumerator DelayedCheckForKey()
    {
        // After 0.1 s, and once dealing has finished, a player with no keys who has visited the
        // shop gets the summon-key panel. Otherwise the next-turn key check is cleared.
        yield return new WaitForSeconds(0.1f);

        while (cardTableShuffling)
            yield return null;

        if (scr_ResourceManager.Instance.GetResource(LoF.resourceType.Key) <= 0 && m_WentInShop)
        {
            if(!_keyFailsafeShownOnce)
            {
                scr_Analytic.Instance.TutorialFailsafeTrigger("CardTuto-KeyShop");
                _keyFailsafeShownOnce = true;
            }

            if (_SummonKeyPanel == null)
                _SummonKeyPanel = scr_PanelManager.Instance.AddPanel("Tutorial_SummonKey", scr_PanelManager.Instance.GetOrAddPanel("Tuto").gameObject);
            else
                _SummonKeyPanel.gameObject.SetActive(true);
        }
        else
            m_CheckForKeyAtNextTurn = false;
    }

    public void SetCheckKey(bool enable)
    {
        m_CheckForKeyAtNextTurn = enable;
    }

    /// <summary>
    /// Hides both failsafe panels but keeps them cached for reuse.
    /// </summary>
    public void HideFailsafePanels()
    {
        if(_SummonKeyPanel != null)
            _SummonKeyPanel.gameObject.SetActive(false);

        if(_MisclickPanel != null)
            _MisclickPanel.gameObject.SetActive(false);
    }

    #endregion

    #region Card Tutorial End Methods

    //Unlock skills
    List<scr_Power> mobilityToUnlock = new List<scr_Power>();
    /// <summary>
    /// Filled by ResetSkills and re-applied by UnlockSkill after power status has been
    /// re-initialised.
    /// </summary>
    List<scr_Power> passiveToUnlock = new List<scr_Power>();
    List<scr_Power> attackToUnlock = new List<scr_Power>();

    void UnlockSkill()
    {
        foreach (var power in mobilityToUnlock)
        {
            _AvatarScr.mobility.SetActive(power, false, false);
        }
        foreach (var power in passiveToUnlock)
        {
            _AvatarScr.passive.SetActive(power, false, false);
        }
        foreach (var power in attackToUnlock)
        {
            _AvatarScr.attack.SetActive(power, false, false);
        }
    }

    /// <summary>
    /// Snapshots the currently active powers and re-initialises Aeon's power status outside
    /// tutorial mode, with UnlockSkill as the callback to reactivate the snapshot. It then switches
    /// back to CardsTutorial and grants the snipe relic.
    /// </summary>
    public void ResetSkills()
    {
        passiveToUnlock = scr_PowerInfoManager.instance.passive.GetActivePower();
        mobilityToUnlock = scr_PowerInfoManager.instance.mobility.GetActivePower();
        attackToUnlock = scr_PowerInfoManager.instance.attack.GetActivePower();

        // The mode is NotInTutorial only for the duration of the InitializePowerStatus call.
        scr_GameManager.Instance.inTutorial = LoF.InTutorialEnum.NotInTutorial;

        scr_GameManager.Instance.InitializePowerStatus(LoF.CharacterEnum.Aeon, UnlockSkill);

        scr_GameManager.Instance.inTutorial = LoF.InTutorialEnum.CardsTutorial;

        _AvatarScr.relics.SetActive(_AvatarScr.relics.relicSnipe, true, 1);
    }

    /// <summary>
    /// Saves completion, hides the table, leaves tutorial mode, grants mana, keys and power, shows
    /// the talent button and destroys the manager.
    /// </summary>
    public void FinishingCardsTutorial()
    {
        SaveCardsTutorialCompleted();

        scr_PanelManager.Instance.HideTable();

        scr_GameManager.Instance.inTutorial = LoF.InTutorialEnum.NotInTutorial;

        scr_ResourceManager.Instance.SetResourceChanges(LoF.resourceType.Mana, manaToGiveAfterCardTuto, new Vector2(), false);

        // Keys are granted only when the masterKey passive is not active.
        if (!scr_PowerInfoManager.instance.passive.masterKey.IsActive)
            scr_ResourceManager.Instance.SetResourceChanges(LoF.resourceType.Key, keyToGiveAfterCardTuto, new Vector2(), false);

        scr_ResourceManager.Instance.SetResourceChanges(LoF.resourceType.Power, powerToGiveAfterCardTuto, new Vector2(), false);

        scr_PanelManager.Instance.GetPanelLevel().hudComponents.talentMenButton.SetActive(true);

        DestroyTutoManager();
    }

    /// <summary>
    /// Waits durationPauseAtEnd seconds, then runs the same teardown.
    /// </summary>
    private IEnumerator PauseControlsForTutoEnd()
    {
        yield return new WaitForSeconds(durationPauseAtEnd);

        DestroyTutoManager();
    }

    /// <summary>
    /// Stops any last-hit tutorial, unlocks difficulty 1 for Aeon, restores normal table
    /// population, removes tutorial panels, records the stat and destroys this object.
    /// </summary>
    public void DestroyTutoManager()
    {
        if (scr_LastHit_Tutorial_Manager.Instance)
            scr_LastHit_Tutorial_Manager.Instance.DestroyLastHitTuto();

        scr_GameManager.Instance.UnlockDifficulty((int)Difficulty.NormalMode, LoF.CharacterEnum.Aeon);

        // Normal population is re-applied before PopulateTable, so the rebuilt table uses it.
        scr_DataManager.Instance.ReApplyGoodTablePopulationAfterCardsTutorial();
        scr_DataManager.Instance.PopulateTable();

        scr_PanelManager.Instance.DeletePanel("Tuto");
        scr_PanelManager.Instance.DeletePanel("NextMissions");

        scr_GameManager.Instance.inTutorial = LoF.InTutorialEnum.NotInTutorial;

        scr_StatsManager.Instance.AddStat("TutorialCompleted", 1);

        // Cleared before Destroy, which Unity defers to the end of the frame, so a new manager
        // waking in the meantime is not rejected as a duplicate.
        _Instance = null;
        Destroy(gameObject);
    }
    #endregion
}
