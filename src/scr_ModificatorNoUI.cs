using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// The gameplay UI is hidden during the fight.
/// </summary>
public class scr_ModificatorNoUI : scr_Modificator
{
	public override void Init(scr_Room room)
	{
		base.Init(room);
		scr_PanelManager.Instance.HideGamePlayUIPanel(true);
	}

	protected override void Stop()
	{
		scr_PanelManager.Instance.UnhideGamePlayUIPanel();
	}
}
