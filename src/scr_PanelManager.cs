using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;
using Norvinex.Tools;

/// <summary>
/// UI panel registry: panels from Resources/Panels/&lt;name&gt; instantiated under uiRoot and kept by
/// name, 3D kits from Resources/3DKits/&lt;name&gt;, the black screen and black slider, the button
/// lock, the exit UI and the rate-me prompt.
/// </summary>
public class scr_PanelManager : MonoBehaviour
{
	public static scr_PanelManager Instance { get; private set; }
	public GameObject uiRoot;
	public UIPanel blackScreen;
	public scr_BlackSlider blackSlider;
	public float blackScreenFadeTime = 0.5f;
	public float buttonLockTime = 0.3f;
	public bool rateMeAvailable;
	public bool onCardTranslation;
	public bool onEnteringTable;

	Dictionary<string, UIPanel> _Panels = new Dictionary<string, UIPanel>();
	Dictionary<string, GameObject> _Kits = new Dictionary<string, GameObject>();
	Coroutine _BlackScreenFade;
	float _LockedUntil = -1;

	void Awake()
	{
		Instance = this;
	}

	public bool IsBlackScreenOn { get { return blackScreen.alpha > 0; } }

	public UIPanel GetOrAddPanel(string panelName)
	{
		return GetPanel(panelName) ?? AddPanel(panelName);
	}

	public UIPanel GetPanel(string panelName)
	{
		UIPanel panel;
		if (_Panels.TryGetValue(panelName, out panel) && panel)
			return panel;
		return null;
	}

	/// <summary>
	/// An open panel is shown again rather than added twice. onTop puts it in front of the others.
	/// </summary>
	public UIPanel AddPanel(string panelName, bool onTop = false)
	{
		UIPanel panel = AddPanel(panelName, uiRoot);
		if (panel && onTop)
			panel.transform.SetAsLastSibling();
		return panel;
	}

	public UIPanel AddPanel(string panelName, GameObject parent)
	{
		UIPanel panel = GetPanel(panelName);
		if (panel)
		{
			panel.gameObject.SetActive(true);
			return panel;
		}

		GameObject prefab = Resources.Load("Panels/" + panelName) as GameObject;
		if (prefab == null)
		{
			Debug.LogError("No panel " + panelName);
			return null;
		}

		GameObject go = Instantiate(prefab, parent.transform) as GameObject;
		go.name = panelName;
		panel = go.GetComponent<UIPanel>();
		_Panels[panelName] = panel;
		return panel;
	}

	public void DeletePanel(string panelName)
	{
		UIPanel panel = GetPanel(panelName);
		_Panels.Remove(panelName);
		if (panel)
			Destroy(panel.gameObject);
	}

	public void DeleteAllPanel(bool flag)
	{
		foreach (string panelName in new List<string>(_Panels.Keys))
			DeletePanel(panelName);
	}

	public void UnhidePanel(string panelName)
	{
		ShowPanel(panelName, true);
	}

	void ShowPanel(string panelName, bool show)
	{
		UIPanel panel = GetPanel(panelName);
		if (panel)
			panel.gameObject.SetActive(show);
	}

	public scr_PanelLevel GetPanelLevel()
	{
		UIPanel panel = GetPanel("Level");
		return panel ? panel.GetComponent<scr_PanelLevel>() : null;
	}

	public GameObject Get3DKit(string kitName)
	{
		GameObject kit;
		if (_Kits.TryGetValue(kitName, out kit) && kit)
			return kit;

		kit = Instantiate(Resources.Load("3DKits/" + kitName)) as GameObject;
		kit.name = kitName;
		_Kits[kitName] = kit;
		return kit;
	}

	public void HideTable()
	{
		foreach (string kitName in new string[] { "Tower", "TowerTutorial" })
		{
			GameObject kit;
			if (_Kits.TryGetValue(kitName, out kit) && kit)
				kit.SetActive(false);
		}
	}

	public Coroutine EnableBlackScreen(bool enable, bool instant)
	{
		return EnableBlackScreen(enable, instant ? 0 : blackScreenFadeTime);
	}

	/// <summary>
	/// Fades the black screen in or out over duration unscaled seconds; a new fade replaces the
	/// running one.
	/// </summary>
	public Coroutine EnableBlackScreen(bool enable, float duration = 0)
	{
		if (_BlackScreenFade != null)
			StopCoroutine(_BlackScreenFade);
		_BlackScreenFade = StartCoroutine(Utils.LerpUnscaled(blackScreen.alpha, enable ? 1 : 0, duration, a => blackScreen.alpha = a));
		return _BlackScreenFade;
	}

	/// <summary>
	/// Refuses while a recent click holds the lock, else takes it for buttonLockTime.
	/// </summary>
	public bool LockButtons()
	{
		if (CheckLock())
			return false;
		_LockedUntil = Time.unscaledTime + buttonLockTime;
		return true;
	}

	public bool CheckLock()
	{
		return Time.unscaledTime < _LockedUntil;
	}

	/// <summary>
	/// The store's rating prompt is outside the game: when available it is asked for once and,
	/// with nothing to show it on here, answers at once.
	/// </summary>
	public bool DisplayRateMeIfAvailable(System.Action onDone)
	{
		if (!rateMeAvailable)
			return false;
		rateMeAvailable = false;
		onDone();
		return true;
	}

	public void HideExitUI(bool flag)
	{
		ShowPanel("ExitUI", false);
	}

	public void UnhideExitUI(bool flag)
	{
		AddPanel("ExitUI");
	}

	public void HideGamePlayUIPanel(bool flag)
	{
		ShowPanel("Level", false);
	}

	public void UnhideGamePlayUIPanel()
	{
		ShowPanel("Level", true);
	}
}
