// Stand-in for NGUI: widgets (UIWidget, UILabel, UISprite, UITexture), UIPanel and the UIAtlas art type.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = new Color(1f, 1f, 1f, 1f);
	public int width = 100;
	public int height = 100;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	public virtual void MarkAsChanged()
	{
	}
}

public class UILabel : UIWidget
{
	public string text = "";
	public int fontSize = 16;

	public Vector2 printedSize
	{
		get
		{
			if (string.IsNullOrEmpty(text))
				return Vector2.zero;
			string[] lines = text.Split('\n');
			int longest = 0;
			foreach (string line in lines)
				longest = System.Math.Max(longest, line.Length);
			// No font layout as in NGUI: "ab\ncde" at size 16 measures 3 × 8 by 2 × 16, that is 24
			// by 32.
			return new Vector2(longest * fontSize * 0.5f, lines.Length * fontSize);
		}
	}
}

public class UISprite : UIWidget
{
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
}

public class UIAtlas : MonoBehaviour
{
}
