/// <summary>
/// Seven named screen positions: four corners, the centre, and the top and bottom middles.
/// </summary>
public enum AnchorPoint
{
	BottomLeft,
	Center,
	BottomRight,
	TopLeft,
	TopRight,
	BottomCenter,
	TopCenter
}
