/*
 * Registers with the objective manager on start, and removes itself only the first time its health
 * drops to zero or below.
 */
using UnityEngine;

public class Objective : MonoBehaviour 
{
	bool isValid;

	void Start()
	{
		GameManager.Singleton().ObjectiveManager().Add(this);
		isValid = true;
	}

	public void HealthChanged(int aCurrentHealth)
	{
		if (isValid && aCurrentHealth <= 0) {
			isValid = false;
			GameManager.Singleton().ObjectiveManager().Remove(this);
		}
	}

	public bool IsValid()
	{
		return isValid;
	}
}
