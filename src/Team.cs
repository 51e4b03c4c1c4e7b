/// <summary>
/// The two sides that a HealthHandler or an Explosion is set to.
/// </summary>
public enum Team
{
	Player,
	Enemy
}
