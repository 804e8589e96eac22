using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LoF;

[System.Serializable]
public class LoF_AudioCinematics
{
	public LoF_AudioItem mireDexLogo;
	public LoF_AudioAeonFates AeonFates;
	public LoF_AudioFates BigMoFates;
	public LoF_AudioFates MukaiFates;
	public LoF_AudioFates RasimovFates;
}
