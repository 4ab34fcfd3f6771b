// Stand-in for the NGUI add-on's widgets: they hold what is set on them and draw nothing.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
	public Color color = Color.white;
}

public class UISprite : MonoBehaviour
{
	public string mSpriteName;
	public bool mSpriteSet;
	public Color color = Color.white;
}

public class UIGrid : MonoBehaviour
{
	public float cellHeight;
}
