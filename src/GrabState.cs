/// <summary>
/// Five named states, from Idle through grabbing and throwing to Exploded.
/// </summary>
public enum GrabState
{
	Idle,
	MovingToGrabber,
	Grabbed,
	Thrown,
	Exploded
}
