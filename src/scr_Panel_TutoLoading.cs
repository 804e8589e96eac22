/*
 * Shows the tutorial loading screen. Once the black slider has hidden, it loads the Tutorial scene
 * additively and waits at least minimumLoadingTime. It then swaps the loading label for a
 * tap-to-continue panel and pauses the avatar's controls. Hiding fades the panel out, allows the
 * controls tutorial to start and deletes the panel.
 */
using UnityEngine;
using System.Collections;
using Rewired;
using Norvinex.Tools;

using LoF;
using UnityEngine.SceneManagement;

public class scr_Panel_TutoLoading : MonoBehaviour
{
	public float minimumLoadingTime;
	public float disapearDelay = 0.5f;
	
	public UIPanel mainPanel;
	public UILabel loadingLabel;

	public UIPanel waitForTapPanel;

	private bool _Hiding = false;

	private IEnumerator Start()
	{
		ShowLoading();

		yield return scr_PanelManager.Instance.blackSlider.HideAndWait();

		AsyncOperation tutoLoading = SceneManager.LoadSceneAsync("Tutorial", LoadSceneMode.Additive);
		// The two waits run one after the other while the scene loads, so the total wait is the
		// longer of the load and minimumLoadingTime.
		yield return Utils.WaitForSecondsUnscaled(minimumLoadingTime);
		yield return tutoLoading;

		EnableContinue();
	}

	public void EnableContinue()
	{
		waitForTapPanel.gameObject.SetActive(true);
		loadingLabel.gameObject.SetActive(false);
		scr_GOList.Instance.GetCurrentAvatarScript().PauseControls(true, false);
	}

	public void ShowLoading()
	{
		loadingLabel.gameObject.SetActive(true);
	}

	private void HideLoading()
	{
		// Guards against starting the fade twice.
		if (_Hiding)
			return;

		_Hiding = true;
		StartCoroutine(HideLoadingCo());
	}

	private IEnumerator HideLoadingCo()
	{
		float t = 0;
		// Fade rate per unscaled second: with disapearDelay 0.5, step is 2, so alpha goes from 1
		// to 0 in about half a second even with time paused.
		float step = 1.0f / disapearDelay;

		while (t < 1)
		{
			mainPanel.alpha = 1 - t;
			yield return null;
			t += Time.unscaledDeltaTime * step;
		}

		mainPanel.alpha = 0f;

		scr_TutorialManager.Instance.canStartControlsTutorial = true;

		scr_PanelManager.Instance.DeletePanel("StartTutoLoading");

	}
}
