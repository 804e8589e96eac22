using System.Collections.Generic;
using Boomlagoon.JSON;
using LoF;
using StandIn;
using UnityEngine;
using Xunit;

public class ControlsTutorialTests
{
	// The host instantiates what the "Tutorial" scene holds; the tutorial starts from phase `phase`
	// (the manager's inspector value) once the loading panel's tap is given.
	static scr_TutorialManager StartTutorial(int phase)
	{
		GameHost.Start();
		Object.Instantiate(Resources.Load("Tutorial"));
		// Set before any step runs, so the value is in place when the instantiated objects first
		// update.
		scr_TutorialManager.Instance.currentPhase = phase;
		Engine.Step(62);
		// The flag stands in for the tap on the loading panel's continue button, and one more step
		// lets the manager act on it.
		scr_TutorialManager.Instance.canStartControlsTutorial = true;
		Engine.Step();
		return scr_TutorialManager.Instance;
	}

	static void Click(UIPanel panel, string button)
	{
		// Runs the button's onClick delegates directly instead of routing a touch, so position and
		// colliders play no part; the path is relative to the panel, and a wrong one leaves Find
		// returning null and this line throwing.
		EventDelegate.Execute(panel.transform.Find(button).GetComponent<UIButton>().onClick);
	}

	static void Kill(scr_NmeMain nme)
	{
		// The tests rely on this one hit killing whatever enemy they pass, since the checks after
		// Kill expect the zone or phase to be done.
		nme.ReceiveHit(new HitData(false, 1000, false, false, false, Vector3.zero, null, "test"));
	}

	static void Press(string action, int times = 1)
	{
		for (int i = 0; i < times; i++)
		{
			// One step after each press lets it be handled before the next, so `times` presses
			// count as that many separate inputs.
			Engine.PressAction(action);
			Engine.Step();
		}
	}

	// The avatar walks into each zone of the layout and kills what spawns there.
	static void ClearZones(params Vector3[] zones)
	{
		foreach (Vector3 zone in zones)
		{
			scr_GOList.Instance.avatar.tr.position = zone;
			Engine.Step(60);
			// Enemies leave nmes as they die, so the loop walks a copy; killing from the live list
			// would change it under its enumerator.
			foreach (scr_NmeMain nme in scr_GOList.Instance.nmes.ToArray())
				Kill(nme);
			Engine.Step(2);
		}
	}

	[Fact]
	public void StageRunsByPlayFromTheTapToTheLobbyInCardMode()
	{
		GameHost.Start();
		scr_PanelManager panels = scr_PanelManager.Instance;
		scr_UserInput input = scr_UserInput.Instance;
		scr_Avatar avatar = scr_GOList.Instance.avatar;
		// The saved preference is 1.5 while the live value is set to 2: the tutorial forces 1, and
		// at the end the value returns as the saved 1.5, not the earlier 2.
		JSONObject prefs = new JSONObject();
		prefs["stickSize"] = 1.5;
		prefs["stickSensitivity"] = 0.5;
		scr_SaveManager.instance.SetJson("ControlsPrefs", prefs);
		ControlsPrefManager.Instance.stickSize = 2;
		scr_TitleScreen.GotoTutorial();
		while (!Engine.LoadedScenes.Contains("Tutorial"))
			Engine.Step();
		Object.Instantiate(Resources.Load("Tutorial"));
		scr_TutorialManager manager = scr_TutorialManager.Instance;
		Engine.Step(2);

		Assert.NotNull(panels.GetPanel("Tuto"));
		Assert.Equal(new Vector3(2, 0, 4), avatar.tr.position);
		Assert.True(panels.GetPanel("Level").gameObject.activeSelf);
		Assert.True(input.basicAttackSuspended && input.controllersPaused);
		Assert.True(scr_GOList.Instance.GetController("LeftController").GetComponent<ControllerScript>().Hidden);

		// The loading panel's tap lets the stage start.
		Engine.Step(150);
		// Even after 150 frames the mode is still NotInTutorial, so the stage waits on the tap,
		// not on a timer.
		Assert.Equal(InTutorialEnum.NotInTutorial, scr_GameManager.Instance.inTutorial);
		Click(panels.GetPanel("StartTutoLoading"), "mainPanel/waitForTapPanel/continueButton");
		Engine.Step(32);

		Assert.Equal(InTutorialEnum.ControlsTutorial, scr_GameManager.Instance.inTutorial);
		Assert.Equal(1f, ControlsPrefManager.Instance.stickSize);
		Assert.False(input.controllersPaused);
		scr_PanelTutorial tuto = panels.GetPanel("Tuto").GetComponent<scr_PanelTutorial>();
		Assert.True(tuto.moveParticlesList[0].activeSelf);
		Assert.False(panels.GetPanelLevel().hudComponents.lifeBarRoot.activeSelf);
		// Phase 2's enemies are switched on at once, but wait in their area, off until phase 2.
		scr_NmeMain nme = ((scr_Tutorial_Phase2)manager.phases[1]).nmeList[0];
		Assert.True(nme.gameObject.activeSelf);
		// activeSelf true with activeInHierarchy false means a parent is what keeps the enemy off.
		Assert.False(nme.gameObject.activeInHierarchy);

		// Phase 1 explains first, the time paused until Continue; three moves end it.
		UIPanel phase1 = panels.GetPanel("Phase 1");
		Assert.Equal(0f, Time.timeScale);
		// Continue sets the scale back to 1, so the moves below run in normal time; a move made
		// under the explanation counts nothing, as the AMove test shows.
		Click(phase1, "explanation/continueButton");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(avatar.GetOnPauseControls());
		Assert.True(phase1.transform.Find("helpButton").gameObject.activeSelf);
		// Two moves leave phase 1 running; the third ends it, and the extra step lets phase 2
		// start.
		Press("Move", 2);
		Assert.Equal(1, manager.currentPhase);
		Press("Move");
		Engine.Step();

		// Phase 2: the basic attack, and its two enemies to kill.
		Assert.Equal(2, manager.currentPhase);
		Assert.False(phase1.transform.Find("helpButton").gameObject.activeSelf);
		Assert.True(nme.gameObject.activeInHierarchy);
		// Both phase 2 enemies are live as the phase begins, and the move hints give way to the
		// attack hints.
		Assert.Equal(2, scr_GOList.Instance.nmes.Count);
		Assert.False(input.basicAttackSuspended);
		Assert.True(tuto.basicAttParticlesList[0].activeSelf);
		Assert.False(tuto.moveParticlesList[0].activeSelf);
		Press("Attack");
		Assert.Equal(1, manager.amountOfBasicShootedThisPhase);
		foreach (scr_NmeMain phaseNme in scr_GOList.Instance.nmes.ToArray())
			Kill(phaseNme);
		Engine.Step(2);

		// Phase 3's zones, phase 4's glyphs after its explanation, phase 5's shadow walks, phase 6's zones.
		Assert.Equal(3, manager.currentPhase);
		ClearZones(new Vector3(14, 0, 20), new Vector3(6, 0, 40));
		Assert.Equal(4, manager.currentPhase);
		UIPanel phase4 = panels.GetPanel("Phase 4");
		Click(phase4, "explanation/continueButton");
		Assert.True(phase4.transform.Find("helpButton").gameObject.activeSelf);
		Press("Glyph");
		Engine.Step();
		// The first glyph leaves a tap target set; the second ends phase 4.
		Assert.NotNull(tuto.m_TapTarget_A);
		Press("Glyph");
		Engine.Step();
		Assert.Equal(5, manager.currentPhase);
		Assert.False(phase4.transform.Find("helpButton").gameObject.activeSelf);
		Press("ShadowWalk", 2);
		Engine.Step();
		Assert.Equal(6, manager.currentPhase);
		ClearZones(new Vector3(14, 0, 60), new Vector3(6, 0, 80));
		// After the last zone the avatar runs forward, and the 300 frames carry it out of the
		// stage to a z between 95 and 100.
		Assert.Equal(LoF.avatarAnimationStateEnum.FrontRun, avatar.animationState);
		Engine.Step(300);

		Assert.Equal(InTutorialEnum.CardsTutorial, scr_GameManager.Instance.inTutorial);
		Assert.Contains("Lobby", Engine.LoadedScenes);
		Assert.IsType<scr_Lobby>(scr_GameManager.Instance.currentGameState);
		Assert.Equal(0, manager.currentPhase);
		Assert.Null(GameObject.Find("TutorialContainer"));
		// The phase panels go with the "Tuto" panel at the tutorial's end.
		Assert.Same(panels.GetPanel("Tuto").transform, phase1.transform.parent);
		Assert.InRange(avatar.tr.position.z, 95f, 100f);
		Assert.True(scr_SaveManager.instance.GetBool("ControlsTutorialCompleted", false));
		scr_HudComponents hud = panels.GetPanelLevel().hudComponents;
		Assert.True(hud.pauseButton.activeSelf && hud.lifeBarRoot.activeSelf && hud.mobilityRelated.activeSelf);
		Assert.True(hud.resourcesKey[2].activeSelf);
		Assert.False(hud.resourcesKey[3].activeSelf);
		Assert.False(hud.desactivateInTutorial[0].activeSelf);
		Assert.False(input.controllersPaused || input.basicAttackSuspended || input.glyphsSuspended || input.mobilitySuspended);
		Assert.Equal(1.5f, ControlsPrefManager.Instance.stickSize);
		Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Error"));
	}

	[Fact]
	public void PausedOrSuspendedActionsCountNothing()
	{
		// Phase 2 is entered directly; each block stops one action and presses it, and the
		// suspensions pile up, only the controller pause being lifted.
		scr_TutorialManager manager = StartTutorial(2);
		scr_UserInput input = scr_UserInput.Instance;
		input.PauseControllers();
		Press("Move");
		input.ResumeControllers();
		input.SetBasicAttackSuspend(true);
		Press("Attack");
		input.SetGlyphsSuspend(true, false);
		Press("Glyph");
		input.SetMobilitySuspend(true, false);
		Press("ShadowWalk");
		Assert.Equal(0, manager.GetTimedInputCount());
		Assert.Equal(0, manager.amountOfBasicShootedThisPhase + manager.amountOfSucceededGlyphThisPhase + manager.amountOfSucceededShadowWalkThisPhase);
		input.SetBasicAttackSuspend(false);
		// With the basic attack allowed again, the offensive suspension alone still keeps the
		// attack from counting.
		input.SetOffensiveSuspend(true, false);
		Press("Attack");
		Assert.Equal(0, manager.amountOfBasicShootedThisPhase);
	}

	[Fact]
	public void AMoveUnderThePhaseExplanationCountsNothing()
	{
		scr_TutorialManager manager = StartTutorial(1);
		// The phase 1 explanation is open, so time stands at 0 and the move is not counted.
		Assert.Equal(0f, Time.timeScale);
		Press("Move");
		Assert.Equal(0, manager.GetTimedInputCount());
	}

	[Fact]
	public void AggroZonesComeFromTheLayoutAndDeathRestartsWithoutTheClearedOnes()
	{
		scr_TutorialManager manager = StartTutorial(3);
		scr_PanelManager panels = scr_PanelManager.Instance;
		scr_Avatar avatar = scr_GOList.Instance.avatar;
		List<GameObject> zones = scr_GOList.Instance.aggroZoneList;
		List<scr_NmeMain> nmes = scr_GOList.Instance.nmes;

		// Layout lines "Z x y z N name x y z ...", the room at (10, 0, 0).
		Assert.Equal(2, zones.Count);
		Assert.Equal(new Vector3(14, 0, 20), zones[0].transform.position);
		Assert.Equal(new Vector3(6, 0, 40), zones[1].transform.position);
		List<AggroedNME> second = zones[1].GetComponent<scr_AggroCylinder>().nmeListToSpawn;
		Assert.Equal(2, second.Count);
		Assert.Equal("nme_Grunt", second[1].nameForLoading);
		// Spawn positions are offsets from the zone centre, as the first zone's enemy shows below.
		Assert.Equal(new Vector3(-1, 0, 0), second[1].position);
		Assert.Equal("2", panels.GetPanel("Level").transform.Find("aggroInfo/aggroLabel").GetComponent<UILabel>().text);
		Assert.Empty(nmes);

		// Zone 1: entered, its enemy spawns beside the centre, dies: the zone is completed.
		avatar.tr.position = new Vector3(14, 0, 20);
		Engine.Step(45);
		Assert.Single(nmes);
		// Beside the centre: (15, 0, 21) is one unit off (14, 0, 20) in x and in z.
		Assert.Equal(new Vector3(15, 0, 21), nmes[0].transform.position);
		Kill(nmes[0]);
		Engine.Step();
		Assert.True(manager._AggroZone1_Phase3_Completed);
		// A completed zone leaves aggroZoneList, while the phase stays 3 until both zones are
		// done.
		Assert.Single(zones);
		Assert.Equal(3, manager.currentPhase);

		// Zone 2 spawns, then the avatar dies in it.
		avatar.tr.position = new Vector3(6, 0, 40);
		Engine.Step(60);
		Assert.Equal(2, nmes.Count);
		// A stray ragdoll is made so the death clean-up can be seen emptying the ragdoll list.
		new GameObject("body").AddComponent<scr_Ragdoll>();
		avatar.ReceiveDamage(1000, "test", null, null);
		Engine.Step(150);

		Assert.True(manager.phases[2].failed);
		Assert.Empty(nmes);
		Assert.Empty(zones);
		Assert.Empty(scr_GOList.Instance.ragdolls);
		Assert.True(panels.IsBlackScreenOn);
		UIPanel gameOver = panels.GetPanel("Tutorial_GameOver");
		// Restart brings the avatar back alive at (10, 0, 10), clears the failed flag and rebuilds
		// only the zone not yet cleared, (6, 0, 40), as the single active aggro zone.
		Click(gameOver, "restartButton");
		Engine.Step();

		Assert.Null(panels.GetPanel("Tutorial_GameOver"));
		Assert.Equal(new Vector3(10, 0, 10), avatar.transform.position);
		Assert.False(avatar.dead);
		Assert.False(manager.phases[2].failed);
		Assert.Single(zones);
		Assert.Equal(new Vector3(6, 0, 40), zones[0].transform.position);
		Assert.Equal(1, scr_AggroCylinder._CurrentActiveAggroAmount);
		Assert.DoesNotContain(Engine.Logs, l => l.StartsWith("Error"));
	}
}
