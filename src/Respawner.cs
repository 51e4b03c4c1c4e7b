/*
 * Keeps one instance of the prefab alive at this point. It spawns one on start, and after that one
 * dies it spawns again only while the player is more than respawnDist away.
 */
using UnityEngine;

public class Respawner : MonoBehaviour 
{
	public float respawnDist = 80.0f;
		
	public Respawnable spawnedPrefab;
	
	bool hasLivingChild;
	
	void Start () 
	{
		Spawn();
	}
	
	void Update () 
	{
		// Checked every frame, so the respawn happens on the first frame the player is far enough
		// away.
		if (!hasLivingChild && Vector3.Distance(transform.position, GameManager.Singleton().PlayerPos()) > respawnDist) {
			Spawn();
		}
	}
	
	void OnDrawGizmos()
	{
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireCube(transform.position, new Vector3(1.0f, 1.0f, 1.0f));
	}
	
	void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.green;
		Gizmos.DrawWireCube(transform.position, new Vector3(5.0f, 5.0f, 5.0f));
	}
	
	public void SpawnedChildDied()
	{
		hasLivingChild = false;
	}
	
	void Spawn()
	{
		Respawnable spawned = Instantiate(spawnedPrefab, transform.position, Quaternion.identity) as Respawnable;
		// The link is set right after instantiation so that the child's Respawnable can report its
		// death back here.
		spawned.respawner = this;
		hasLivingChild = true;
	}
}
