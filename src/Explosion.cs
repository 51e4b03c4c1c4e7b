/*
 * On start, deals damage once to every collider inside a sphere sized from this object's scale
 * whose HealthHandler belongs to a different team.
 */
using UnityEngine;

public class Explosion : MonoBehaviour 
{
	public Team team;
	
	public int damage = 2;

	void Start()
	{
		// The x scale is used as the diameter, so a scale of 4 gives a radius of 2.
		float radius = transform.lossyScale.x / 2.0f;
		Collider[] colliders = Physics.OverlapSphere(transform.position, radius);

		foreach (Collider collider in colliders) {
			HealthHandler handler = collider.GetComponent<HealthHandler>();
			if (handler && handler.team != team) {
				handler.TakeDamage(damage);
			}
		}
	}
}
