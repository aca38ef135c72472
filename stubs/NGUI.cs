// Stand-in for the NGUI widgets: data only; NGUI's event system, layout and drawing are not rebuilt.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public Color color = Color.white;
	public int width;
	public int height;
	public Pivot pivot = Pivot.Center;
}

public class UILabel : UIWidget
{
	public string text = "";
	public Vector2 effectDistance;
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;
}

public class UIPanel : MonoBehaviour
{
	public Texture2D clipTexture;
	public Vector2 clipOffset;

	// The clip rectangle, as the last SetRect left it.
	public float m_X;
	public float m_Y;
	public float m_Width;
	public float m_Height;

	public float width { get { return m_Width; } }
	public float height { get { return m_Height; } }

	public void SetRect(float x, float y, float width, float height)
	{
		m_X = x;
		m_Y = y;
		m_Width = width;
		m_Height = height;
	}
}

public class UIAnchor : MonoBehaviour
{
	public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

	public Side side = Side.Center;
	public Vector2 pixelOffset;
	public bool runOnlyOnce = true;
}
