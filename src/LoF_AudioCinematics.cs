/*
 * The cinematic narration items: a logo item, Aeon's bank and one bank each for BigMo, Mukai and
 * Rasimov. The instance Load creates instances for the items that are set.
 */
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

	// Loads each item of the bank that is set.
	public static void Load(params LoF_AudioItem[] items)
	{
		foreach (LoF_AudioItem item in items)
		{
			if (item != null)
			{
				item.Load();
			}
		}
	}

	public void Load()
	{
		Load(mireDexLogo);
		// A null bank is skipped, and its items stay unloaded.
		if (AeonFates != null)
		{
			Load(AeonFates.aeonBG, AeonFates.fates2, AeonFates.fates3, AeonFates.fates4, AeonFates.fates5, AeonFates.fates6);
		}
		// The three other banks share LoF_AudioFates's layout, so one loop loads the six items of
		// each.
		foreach (LoF_AudioFates fates in new[] { BigMoFates, MukaiFates, RasimovFates })
		{
			if (fates != null)
			{
				Load(fates.bg, fates.fates1, fates.fates2, fates.fates3, fates.fates4, fates.fates5);
			}
		}
	}
}
