using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// One phase of the controls tutorial, on its own object under the manager. Its goal is one of the
/// manager's per-phase counters reaching goalAmount (or its aggro zones all cleared); reaching it
/// starts the next phase, or ends the controls tutorial after the last one.
/// </summary>
public class scr_Tutorial_PhaseBase : MonoBehaviour
{
	public enum PhaseGoal
	{
		TimedInputs,
		BasicShots,
		NmesKilled,
		SucceededGlyphs,
		SucceededShadowWalks,
		AggroZonesCleared,
	}

	public bool failed;
	public bool showStartUpExplicativePanel;
	public PhaseGoal goal;
	public int goalAmount;
	// Resources path of the phase's aggro-zone layout; empty for a phase without zones.
	public string aggroLayout;
	bool _Ended;

	protected scr_TutorialManager Manager { get { return scr_TutorialManager.Instance; } }

	public virtual void StartPhase()
	{
		int t_Phase = Manager.currentPhase;
		failed = false;
		_Ended = false;

		Manager.OnPhaseStart();
		Manager.ManageHUDForThisPhase_ControlsTutorial();
		Manager.ActiveHandsFX(t_Phase);
		// The basic attack is taught in phase 2.
		scr_UserInput.Instance.SetBasicAttackSuspend(t_Phase < 2);
		scr_GOList.Instance.GetCurrentAvatarScript().onAvatarDie += OnAvatarDie;
		BuildAggroZones();

		if (showStartUpExplicativePanel)
		{
			scr_PanelManager.Instance.AddPanel("Phase " + t_Phase, scr_PanelManager.Instance.GetOrAddPanel("Tuto").gameObject);
			Manager.PauseTheTime(true);
		}
	}

	public virtual void UpdatePhase()
	{
		if (_Ended || failed || !GoalReached())
			return;

		_Ended = true;
		if (Manager.currentPhase < Manager.phases.Count)
		{
			Manager.StartNextPhase_ControlsPhase();
		}
		else
		{
			Manager.endPortal.SetActive(true);
			Manager.FinishingControlsTutorial();
		}
	}

	public virtual void EndPhase()
	{
		scr_GOList.Instance.GetCurrentAvatarScript().onAvatarDie -= OnAvatarDie;
		Manager.HideHelpButton();
	}

	/// <summary>
	/// After a death, once the avatar is back at the respawn point: the zones not yet cleared are
	/// built again.
	/// </summary>
	public virtual void ResetPhase()
	{
		failed = false;
		scr_PanelManager.Instance.GetPanel("Tuto").GetComponent<scr_PanelTutorial>().adjustControlsButton.SetActive(true);
		BuildAggroZones();
	}

	/// <summary>
	/// Resources and menus stay hidden during the controls tutorial; the life bar shows from the
	/// first fight (phase 3), glyphs from phase 4 and mobility from phase 5.
	/// </summary>
	public virtual void ManageLevelHUD()
	{
		int t_Phase = Manager.currentPhase;
		scr_HudComponents t_Hud = scr_PanelManager.Instance.GetPanelLevel().hudComponents;

		foreach (GameObject t_Go in new GameObject[] { t_Hud.pauseButton, t_Hud.characterHead, t_Hud.topleftGameObject, t_Hud.bracketGameObject })
			t_Go.SetActive(false);
		foreach (List<GameObject> t_List in new List<GameObject>[] { t_Hud.desactivateInTutorial, t_Hud.resourcesMana, t_Hud.resourcesKey, t_Hud.resourcesPower })
		{
			foreach (GameObject t_Go in t_List)
				t_Go.SetActive(false);
		}

		t_Hud.lifeBarRoot.SetActive(t_Phase > 2);
		t_Hud.glyphRelated.SetActive(t_Phase > 3);
		t_Hud.mobilityRelated.SetActive(t_Phase > 4);
	}

	protected virtual bool GoalReached()
	{
		switch (goal)
		{
			case PhaseGoal.TimedInputs:
				return Manager.GetTimedInputCount() >= goalAmount;
			case PhaseGoal.BasicShots:
				return Manager.amountOfBasicShootedThisPhase >= goalAmount;
			case PhaseGoal.NmesKilled:
				return Manager.amountOfNmesKilledThisPhase >= goalAmount;
			case PhaseGoal.SucceededGlyphs:
				return Manager.amountOfSucceededGlyphThisPhase >= goalAmount;
			case PhaseGoal.SucceededShadowWalks:
				return Manager.amountOfSucceededShadowWalkThisPhase >= goalAmount;
			default:
				return scr_AggroCylinder._CurrentActiveAggroAmount <= 0;
		}
	}

	void BuildAggroZones()
	{
		if (!string.IsNullOrEmpty(aggroLayout))
			Manager.StartCoroutine(Manager.CreateAggroZonesForControlsTutorial(Resources.Load(aggroLayout) as TextAsset));
	}

	void OnAvatarDie()
	{
		if (scr_GameManager.Instance.inTutorial != InTutorialEnum.ControlsTutorial)
			return;

		scr_UserInput.Instance.PauseControllers();
		scr_GOList.Instance.GetCurrentAvatarScript().PauseControls(true);
		Manager.StartCoroutine(Manager.Tutorial_AvatarDeathInControlsTutorial());
	}
}
