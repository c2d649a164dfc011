// Stand-in for the NGUI plug-in (a UI kit), written from the game's calls: widgets hold what they would
// show; nothing is drawn.
using UnityEngine;

public class UIAtlas : MonoBehaviour { }

public class UISprite : MonoBehaviour
{
	public UIAtlas atlas;
	public string spriteName;
	public int depth;
	public int width = 100;
	public float fillAmount = 1f;
	public Color color = Color.white;

	// Snaps the widget to whole pixels.
	public void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(System.MathF.Round(p.x), System.MathF.Round(p.y), p.z);
	}
}

public class UILabel : MonoBehaviour
{
	public string text;
}
