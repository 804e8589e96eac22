using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

public class scr_PanelManager : MonoBehaviour
{
	public static scr_PanelManager Instance { get; private set; }
	public scr_BlackSlider blackSlider;
	public bool onCardTranslation;
	public bool onEnteringTable;

	void Awake()
	{
		Instance = this;
	}

	public UIPanel GetOrAddPanel(string panelName)
	{
		return default;
	}

	public UIPanel GetPanel(string panelName)
	{
		return default;
	}

	public UIPanel AddPanel(string panelName, bool flag = false)
	{
		return default;
	}

	public UIPanel AddPanel(string panelName, GameObject parent)
	{
		return default;
	}

	public void DeletePanel(string panelName)
	{
	}

	public void DeleteAllPanel(bool flag)
	{
	}

	public void UnhidePanel(string panelName)
	{
	}

	public scr_PanelLevel GetPanelLevel()
	{
		return default;
	}

	public GameObject Get3DKit(string kitName)
	{
		return default;
	}

	public Coroutine EnableBlackScreen(bool enable, bool flag)
	{
		return default;
	}

	public Coroutine EnableBlackScreen(bool enable, float duration = 0)
	{
		return default;
	}

	public bool LockButtons()
	{
		return default;
	}

	public bool CheckLock()
	{
		return default;
	}

	public bool DisplayRateMeIfAvailable(System.Action onDone)
	{
		return default;
	}

	public void HideExitUI(bool flag)
	{
	}

	public void UnhideExitUI(bool flag)
	{
	}

	public void HideGamePlayUIPanel(bool flag)
	{
	}

	public void UnhideGamePlayUIPanel()
	{
	}

	public void HideTable()
	{
	}
}
