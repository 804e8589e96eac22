// Stand-in for NGUI: Localization, the key -> text table read from Resources/Localization.txt.
using System.Collections.Generic;
using UnityEngine;

public static class Localization
{
	static TextAsset mAsset;
	static readonly Dictionary<string, string> mTable = new Dictionary<string, string>();

	public static string Get(string key)
	{
		// Resources caches the asset until Engine.Reset, so a new asset means a new world: read it again.
		TextAsset asset = Resources.Load("Localization") as TextAsset;
		if (!ReferenceEquals(asset, mAsset))
			Load(asset);
		string text;
		return key != null && mTable.TryGetValue(key, out text) ? text : key;
	}

	static void Load(TextAsset asset)
	{
		mTable.Clear();
		mAsset = asset;
		if (asset == null)
			return;
		foreach (string raw in asset.text.Split('\n'))
		{
			string line = raw.TrimEnd('\r');
			int comma = line.IndexOf(',');
			if (comma > 0)
				mTable[line.Substring(0, comma)] = line.Substring(comma + 1);
		}
	}
}
