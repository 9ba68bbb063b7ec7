// Stand-in for NGUI: widgets, panels and layout helpers (UIRect, UIWidget, UILabel, UISprite, UIPanel, UIRoot, UIAnchor, UIStretch, UIFont, UIAtlas).
using System;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	[Serializable]
	public class AnchorPoint
	{
		public Transform target;
		public int absolute;
	}

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint();
	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint();

	public bool isAnchored
	{
		get { return leftAnchor.target != null || rightAnchor.target != null || bottomAnchor.target != null || topAnchor.target != null; }
	}

	public abstract float alpha { get; set; }
}

/// <summary>
/// A rectangle of width x height centred on its transform, with a colour. Drawing is not done.
/// </summary>
public class UIWidget : UIRect
{
	[SerializeField] Color _color = new Color(1f, 1f, 1f, 1f);
	[SerializeField] int _width = 100;
	[SerializeField] int _height = 100;

	public Color color { get { return _color; } set { _color = value; } }
	public override float alpha { get { return _color.a; } set { _color.a = value; } }
	public int width { get { return _width; } set { _width = value; } }
	public int height { get { return _height; } set { _height = value; } }

	public void SetAnchor(GameObject go, int left, int bottom, int right, int top)
	{
		Transform t = go != null ? go.transform : null;
		leftAnchor.target = rightAnchor.target = bottomAnchor.target = topAnchor.target = t;
		leftAnchor.absolute = left;
		bottomAnchor.absolute = bottom;
		rightAnchor.absolute = right;
		topAnchor.absolute = top;
	}

	/// <summary>
	/// Rounds the position to whole pixels and resets the scale to one, keeping its sign.
	/// </summary>
	public void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(MathF.Round(pos.x), MathF.Round(pos.y), MathF.Round(pos.z));
		Vector3 scale = transform.localScale;
		transform.localScale = new Vector3(Mathf.Sign(scale.x), Mathf.Sign(scale.y), 1f);
	}
}

public class UILabel : UIWidget
{
	[SerializeField] string _text = "";
	[SerializeField] int _fontSize = 16;
	[SerializeField] Vector2 _effectDistance = new Vector2(1f, 1f);

	public string text { get { return _text; } set { _text = value; } }
	public int fontSize { get { return _fontSize; } set { _fontSize = value; } }
	public Vector2 effectDistance { get { return _effectDistance; } set { _effectDistance = value; } }
}

public class UISprite : UIWidget
{
	[SerializeField] float _fillAmount = 1f;

	public float fillAmount { get { return _fillAmount; } set { _fillAmount = Mathf.Clamp01(value); } }
}

/// <summary>
/// baseClipRegion is the clip rectangle (centre x, y and size z, w) in the panel's space, moved by clipOffset.
/// </summary>
public class UIPanel : UIRect
{
	[SerializeField] float _alpha = 1f;
	[SerializeField] Vector4 _baseClipRegion;
	[SerializeField] Vector2 _clipOffset;

	public override float alpha { get { return _alpha; } set { _alpha = value; } }
	public Vector4 baseClipRegion { get { return _baseClipRegion; } set { _baseClipRegion = value; } }
	public Vector2 clipOffset { get { return _clipOffset; } set { _clipOffset = value; } }
	public float width { get { return _baseClipRegion.z > 0f ? _baseClipRegion.z : Screen.width; } }
	public float height { get { return _baseClipRegion.w > 0f ? _baseClipRegion.w : Screen.height; } }

	public void SetDirty()
	{
	}
}

/// <summary>
/// Pixel-perfect root: one UI unit is one screen pixel.
/// </summary>
public class UIRoot : MonoBehaviour
{
	public int activeHeight { get { return Screen.height; } }
}

/// <summary>
/// Places its object once at a side of the screen seen by the UI camera, moved by pixelOffset, then disables itself.
/// </summary>
public class UIAnchor : MonoBehaviour
{
	public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

	public Side side = Side.Center;
	public Vector2 pixelOffset = new Vector2(0f, 0f);

	void Update()
	{
		Camera cam = NGUITools.FindCameraForLayer(gameObject.layer);
		if (cam == null)
			return;
		Rect r = cam.pixelRect;
		int h = side == Side.BottomLeft || side == Side.Left || side == Side.TopLeft ? -1 : side == Side.TopRight || side == Side.Right || side == Side.BottomRight ? 1 : 0;
		int v = side == Side.BottomLeft || side == Side.Bottom || side == Side.BottomRight ? -1 : side == Side.TopLeft || side == Side.Top || side == Side.TopRight ? 1 : 0;
		float x = r.center.x + h * (r.xMax - r.xMin) * 0.5f + pixelOffset.x;
		float y = r.center.y + v * (r.yMax - r.yMin) * 0.5f + pixelOffset.y;
		float depth = cam.WorldToScreenPoint(transform.position).z;
		transform.position = cam.ScreenToWorldPoint(new Vector3(x, y, depth));
		enabled = false;
	}
}

/// <summary>
/// Sizes the widget on its object to a part of the screen every frame.
/// </summary>
public class UIStretch : MonoBehaviour
{
	public enum Style { None, Horizontal, Vertical, Both, BasedOnHeight, FillKeepingRatio, FitInternalKeepingRatio }

	public Style style = Style.None;
	public Vector2 relativeSize = new Vector2(1f, 1f);

	void Update()
	{
		UIWidget widget = GetComponent<UIWidget>();
		// The keeping-ratio styles are not set by the game.
		if (widget == null || style == Style.None || style > Style.BasedOnHeight)
			return;
		if (style != Style.Vertical)
			widget.width = (int)(relativeSize.x * (style == Style.BasedOnHeight ? Screen.height : Screen.width));
		if (style != Style.Horizontal)
			widget.height = (int)(relativeSize.y * Screen.height);
	}
}

public class UIFont : MonoBehaviour
{
	[SerializeField] UIFont _replacement;
	[SerializeField] Texture2D _texture;

	public UIFont replacement { get { return _replacement; } set { _replacement = value; } }
	public Texture2D texture { get { return _replacement != null ? _replacement.texture : _texture; } }
}

public class UIAtlas : MonoBehaviour
{
	[SerializeField] UIAtlas _replacement;
	[SerializeField] Texture _texture;

	public UIAtlas replacement { get { return _replacement; } set { _replacement = value; } }
	public Texture texture { get { return _replacement != null ? _replacement.texture : _texture; } }
}
