/*
 * Shows the first tutorial mission as a popup during the cards tutorial. It opens the mission
 * panel, plays its completion after half a second and minimizes it three seconds later. Once the
 * panel stops fading it deletes itself. Outside that tutorial, or with missions disabled in the
 * dev manager, it closes at once.
 */
using System.Collections;
using LoF;
using UnityEngine;

public class scr_Panel_TutoMission : MonoBehaviour
{
	public scr_Panel_Mission missionPanel;
	public TweenPosition lobbySlide;

	scr_Mission _Mission;
	Coroutine _MinimizeCoroutine;

	private void Start()
	{
		int charLevel = GetCharacterLevel();
		
		if (scr_DevManager.Instance.disableMission || scr_GameManager.Instance.inTutorial != InTutorialEnum.CardsTutorial)
		{
			Close();
			return;
		}

		// Add mission if char level < 1
		if (charLevel < 1) {
			scr_Player.Instance.AddMission(false);
		}
		_Mission = scr_StatsManager.Instance.missions.Find(m => m.uniqueID == 1);
		
		_Mission.SetSelected(true);
		missionPanel.SetForPause();
		missionPanel.Initialize(_Mission);
		
		Maximize();
	}

	public void Minimize() 
	{
		missionPanel.PopMesh(false);
		StartCoroutine(WaitForMinimized());
	}

	public void Maximize() 
	{
		missionPanel.PopMesh(true);
		StartCoroutine(WaitForMaximized()); 
	}

	public IEnumerator WaitForMinimized()
	{
		while(missionPanel.ShouldFade())
			yield return null;

		Close();
	}

	public IEnumerator WaitForMaximized()
	{
		// WaitForSeconds uses scaled time, so these delays stretch or stop with Time.timeScale.
		yield return new WaitForSeconds(0.5f);
		missionPanel.PlayComplete();

		yield return new WaitForSeconds(3.0f);
		Minimize();
	}

	public void Close()
	{
		scr_PanelManager.Instance.DeletePanel("TutoMission");
	}

	int GetCharacterLevel()
	{
		return scr_Player.Instance.GetLevel();
	}
}
