/*
 * Keeps at most one Grabbable: Grab hands it grabPoint, ThrowTowardPos releases it toward a point,
 * and Attack damages one without holding it.
 */
using UnityEngine;

public class Tentacle : MonoBehaviour 
{
	public Transform grabPoint;
	public int damage = 1;

	Grabbable grabbable;

	public bool HasGrabbable()
	{
		return grabbable;
	}

	public void Grab(Grabbable aGrabbable)
	{
		aGrabbable.GrabbedByTransform(grabPoint);
		grabbable = aGrabbable;
	}

	public void Attack(Grabbable aGrabbable)
	{
		// With nothing hovered the tentacle strikes at nothing.
		if (aGrabbable) {
			aGrabbable.healthHandler.TakeDamage(damage);
		}
	}

	public void ThrowTowardPos(Vector3 aPos)
	{
		grabbable.Thrown(grabPoint.position, aPos);
		grabbable = null;
	}
}
