/*
 * Every public method formats one event string, adds it to events in call order and writes it to
 * the Unity log. Instance is set in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

// Records the analytics events it is given (and logs them); it sends nothing.
public class scr_Analytic : MonoBehaviour
{
	public static scr_Analytic Instance { get; private set; }
	public List<string> events = new List<string>();

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// An event is its name followed by the arguments, separated by spaces: TutoIntroSkip(true)
	/// gives "TutoIntroSkip True", and TutorialLastStep(3) gives "TutorialLastStep 3".
	/// </summary>
	void Record(string analyticEvent)
	{
		events.Add(analyticEvent);
		Debug.Log("Analytic: " + analyticEvent);
	}

	public void EndPlaythrough()
	{
		Record("EndPlaythrough");
	}

	public void FateView(string fateName)
	{
		Record("FateView " + fateName);
	}

	public void TutoIntroSkip(bool skipped)
	{
		Record("TutoIntroSkip " + skipped);
	}

	public void TutorialFailsafeTrigger(string failsafeName)
	{
		Record("TutorialFailsafeTrigger " + failsafeName);
	}

	public void TutorialLastStep(int step)
	{
		Record("TutorialLastStep " + step);
	}

	public void UnlockMissionReward(CharacterEnum character, int level, scr_Unlock reward, bool hardcore)
	{
		// A null reward throws when its name is read, and nothing is recorded.
		Record("UnlockMissionReward " + character + " " + level + " " + reward.name + " " + hardcore);
	}
}
