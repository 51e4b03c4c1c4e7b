/*
 * Runs the objective waves and keeps the list of live objectives. Awake spawns the first wave and
 * registers with GameManager, and spawned Objectives add themselves to the list. When Remove
 * empties the list, the wave index advances and Update spawns that wave secsBetweenWaves later, or
 * the game is won if no waves remain. WaveTitle, ObjectiveCount and NearestObjective feed the HUD.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectiveManager : MonoBehaviour 
{
	public ObjectiveWave[] waves;
	public float secsBetweenWaves = 5.0f;

	int currentWaveIndex;
	float nextWaveStartTime;
	bool shouldSpawnWave;

	List<Objective> objectives;
	
	void Awake()
	{
		if (waves.Length == 0) {
			Debug.Log(@"WARNING: 0 waves. This will not work." + transform.parent);
		}

		currentWaveIndex = 0;
		ObjectiveWave wave = waves[currentWaveIndex];
		if (wave) {
			wave.SpawnWave();
		}		
		shouldSpawnWave = false;
		
		// Objective.Start calls Add, which needs this list and the GameManager registration below
		// to be in place.
		objectives = new List<Objective>();
		GameManager.Singleton().SetObjectiveManager(this);
	}
	
	void Update()
	{
		if (shouldSpawnWave && Time.time >= nextWaveStartTime) {
			if (currentWaveIndex < waves.Length) {
				ObjectiveWave wave = waves[currentWaveIndex];
				if (wave) {
					wave.SpawnWave();
					shouldSpawnWave = false;
				} else {
					Debug.Log(@"WARNING: null wave. That's not going to be very useful. Skipping.");
					++currentWaveIndex;
				}
			} else {
				// We should win before this goes off.
				Debug.Log(@"WARNING: ObjectiveManager should win the game before attempting to spawn the wave after the last one...");
			}
		}
	}
	
	public void Add(Objective aObjective)
	{
		objectives.Add(aObjective);
	}
	
	public void Remove(Objective aObjective)
	{
		objectives.Remove(aObjective);

		// With 3 waves, emptying wave index 2 moves the index to 3, which wins the game and
		// cancels the pending spawn.
		if (objectives.Count <= 0) {			
			nextWaveStartTime = Time.time + secsBetweenWaves;
			shouldSpawnWave = true;
			
			++currentWaveIndex;
			if (currentWaveIndex >= waves.Length) {
				GameManager.Singleton().WinGame();
				shouldSpawnWave = false;
			}
		}
	}
	
	public Objective NearestObjective(Vector3 aPosition)
	{
		Objective nearest = null;
		float nearestDist = 0.0f;
		foreach (Objective objective in objectives) {
			if (!objective) {
				continue;
			}
			// The first live objective is always taken; after that only a strictly closer one
			// replaces it, so on a tie the earlier one stays.
			if (nearest == null || Vector3.Distance(aPosition, objective.transform.position) < nearestDist) {
				nearest = objective;
				nearestDist = Vector3.Distance(aPosition, objective.transform.position);
			}
		}
		
		return nearest;
	}

	public string WaveTitle()
	{
		string title = string.Empty;
		// Once the index is past the last wave, after a win, the title is empty.
		if (currentWaveIndex < waves.Length) {
			ObjectiveWave wave = waves[currentWaveIndex];
			if (wave) {
				title = wave.title;
			}
		}
		return title;
	}
	
	public int ObjectiveCount()
	{
		return objectives.Count;
	}
}
