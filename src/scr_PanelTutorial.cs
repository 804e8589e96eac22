using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

/// <summary>
/// The tutorial HUD: adjust-controls and exit buttons, the blinking glyph and mobility squares,
/// the helper hands and particles (the live glyph helper instances are the manager's to create),
/// and the key FX of the card stage.
/// </summary>
public class scr_PanelTutorial : MonoBehaviour
{
	public GameObject adjustControlsButton;
	public GameObject exitTutorial;
	public GameObject aeonHead;
	public bool _CanBlinkGlyphSquare;
	public bool _CanBlinkMobilitySquare;
	public List<GameObject> moveParticlesList;
	public List<GameObject> basicAttParticlesList;
	public GameObject m_GlyphFx_A;
	public GameObject m_TapTarget_A;
	public GameObject m_GlyphFX_B;
	public GameObject m_TapTarget_B;
	public GameObject m_GlyphHead;
	public GameObject glyphFx_A_Prefab;
	public GameObject tapTarget_A_Prefab;
	public GameObject glyphFX_B_Prefab;
	public GameObject tapTarget_B_Prefab;
	public GameObject glyphHead_Prefab;
	public Transform glyphFx_A_Dummy;
	public Transform tapTarget_A_Dummy;
	public Transform glyphFX_B_Dummy;
	public Transform tapTarget_B_Dummy;
	public Transform glyphHead_Dummy;
	public GameObject keyFX_Prefab;
	public Transform keyFX_Dummy;
	GameObject m_KeyFX;

	public void SetCanBlink_GlyphsSquare(bool canBlink)
	{
		_CanBlinkGlyphSquare = canBlink;
	}

	public void SetCanBlink_MobilitySquare(bool canBlink)
	{
		_CanBlinkMobilitySquare = canBlink;
	}

	// One key FX at its dummy: a new one replaces the last.
	public void CreateKeyFX()
	{
		if (m_KeyFX != null)
			Destroy(m_KeyFX);

		m_KeyFX = Instantiate(keyFX_Prefab, keyFX_Dummy.position, keyFX_Prefab.transform.rotation) as GameObject;
		m_KeyFX.transform.parent = keyFX_Dummy;
	}
}
