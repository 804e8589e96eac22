using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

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

	public void SetCanBlink_GlyphsSquare(bool canBlink)
	{
	}

	public void SetCanBlink_MobilitySquare(bool canBlink)
	{
	}

	public void CreateKeyFX()
	{
	}
}
