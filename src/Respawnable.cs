/*
 * Tells its respawner when its health reaches zero so that another copy can be spawned.
 */
using UnityEngine;

public class Respawnable : MonoBehaviour 
{
	public Respawner respawner;
	
	public void HealthChanged(int aCurrentHealth)
	{
		if (respawner && aCurrentHealth <= 0) {
			respawner.SpawnedChildDied();
		}
	}
}
