/*
 * Spawns this wave's spawner prefab at the world origin when asked.
 */
using UnityEngine;

public class ObjectiveWave : MonoBehaviour 
{
	public string title;
	public WaveSpawner spawnerPrefab;
	
	public void SpawnWave()
	{
		Instantiate(spawnerPrefab, Vector3.zero, Quaternion.identity);
	}	
}
