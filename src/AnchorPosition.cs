/// <summary>
/// Corner choices for anchoring.
/// </summary>
public enum AnchorPosition
{
	TopLeft,
	TopRight,
	BottomLeft,
	BottomRight
}
