using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;
using Rewired;

public class scr_UserInput : MonoBehaviour
{
	public static scr_UserInput Instance { get; private set; }
	public bool usingController;
	// Set by PauseControllers, cleared only by ResumeControllers.
	public bool controllersPaused;
	public bool basicAttackSuspended;
	public bool glyphsSuspended;
	public bool mobilitySuspended;
	public bool offensiveSuspended;
	// The shadow walks read so far; a no-shadow-walk challenge fails on one more.
	public int shadowWalkCount;
	// The frame of the last PauseControllers: input is ready again from the next frame (nothing is held here).
	int _PauseFrame = -1;

	void Awake()
	{
		Instance = this;
	}

	// Rewired player 0's actions, one a kind: a move, the basic attack, a glyph, a shadow walk. The
	// tutorial counts them where it teaches them. Nothing is read while the avatar's controls are paused.
	void Update()
	{
		if (controllersPaused || scr_GOList.Instance.GetCurrentAvatarScript().GetOnPauseControls())
			return;

		Rewired.Player player = ReInput.players.GetPlayer(0);
		InTutorialEnum mode = scr_GameManager.Instance.inTutorial;
		scr_TutorialManager tuto = scr_TutorialManager.Instance;
		if (player.GetButtonDown("Move") && mode == InTutorialEnum.ControlsTutorial)
			tuto.AddTimedInput(Time.time);
		if (player.GetButtonDown("Attack") && !basicAttackSuspended && !offensiveSuspended && mode == InTutorialEnum.ControlsTutorial)
			tuto.amountOfBasicShootedThisPhase++;
		if (player.GetButtonDown("Glyph") && !glyphsSuspended)
		{
			if (mode == InTutorialEnum.ControlsTutorial)
			{
				tuto.amountOfGlyphShootedThisPhase++;
				tuto.amountOfSucceededGlyphThisPhase++;
			}
			else if (mode == InTutorialEnum.CardsTutorial)
			{
				tuto.TriedNewGlyph = true;
				// A room whose fight is over is asked again for the exit that it held back for a glyph.
				scr_Room room = scr_GOList.Instance.currentActiveRoom;
				if (room && room.gameObject.activeSelf && room.myConfig.visited)
					room.ActivateEndButton();
			}
		}
		if (player.GetButtonDown("ShadowWalk") && !mobilitySuspended)
		{
			shadowWalkCount++;
			if (mode == InTutorialEnum.ControlsTutorial)
				tuto.amountOfSucceededShadowWalkThisPhase++;
		}
	}

	public bool GetControlsArePaused()
	{
		return Time.frameCount == _PauseFrame;
	}

	public void PauseControllers()
	{
		controllersPaused = true;
		_PauseFrame = Time.frameCount;
	}

	public void ResumeControllers()
	{
		controllersPaused = false;
	}

	// The second flag of the Set*Suspend methods: every caller passes false; it changes nothing.
	public void SetBasicAttackSuspend(bool suspend, bool flag = false)
	{
		basicAttackSuspended = suspend;
	}

	public void SetGlyphsSuspend(bool suspend, bool flag)
	{
		glyphsSuspended = suspend;
	}

	public void SetMobilitySuspend(bool suspend, bool flag)
	{
		mobilitySuspended = suspend;
	}

	public void SetOffensiveSuspend(bool suspend, bool flag)
	{
		offensiveSuspended = suspend;
	}
}
