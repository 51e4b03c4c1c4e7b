using UnityEngine;

public class WaveSpawner : MonoBehaviour 
{
	public GameObject enemyPrefab;
	public Transform[] spawnTransforms;

	void Start()
	{
		// The enemies carry Objective and register themselves.
		foreach (Transform t in spawnTransforms) {
			Instantiate(enemyPrefab, t.position, t.rotation);
		}
	}
}
