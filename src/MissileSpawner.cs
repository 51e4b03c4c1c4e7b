/*
 * Fires missiles when the player comes within maxPlayerDist. A warm-up starts with the audio
 * source playing, and after warmupSecs a missile spawns at each spawn transform. It fires at most
 * one volley per secsBetweenSpawns and stops for good once its health reaches zero.
 */
using UnityEngine;

public class MissileSpawner : MonoBehaviour 
{
	public float warmupSecs = 1.0f;
	public float secsBetweenSpawns = 5.0f;
	public float maxPlayerDist = 40.0f;
		
	public GameObject missilePrefab;			
	public Transform[] spawnTransforms;

	bool isWarmingUp;
	float warmupStart;
	float lastFireTime;
	bool isDead;

	void Start()
	{
		// Set far in the past so the first volley is not held back by the spawn interval.
		lastFireTime = -5000.0f;
		isDead = false;
	}

	void Update()
	{
		if (isDead) {
			return;
		}
		
		if (!isWarmingUp && 
			Time.time - lastFireTime >= secsBetweenSpawns &&
			Vector3.Distance(GameManager.Singleton().PlayerPos(), transform.position) <= maxPlayerDist) {
			isWarmingUp = true;
			warmupStart = Time.time;
            audio.Play();
		}
		
		if (isWarmingUp && Time.time - warmupStart > warmupSecs) {
			foreach (Transform t in spawnTransforms) {
                Instantiate(missilePrefab, t.position, t.rotation);
				isWarmingUp = false;
				lastFireTime = Time.time;
			}
		}
	}

	public void HealthChanged(int aCurrentHealth)
	{
		if (aCurrentHealth <= 0) {
			isDead = true;
		}
	}
}
