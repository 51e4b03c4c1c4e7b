/*
 * Registers the player with GameManager in Awake, and when health reaches zero, marks the player
 * dead and reports the loss.
 */
using UnityEngine;

public class PlayerLogic : MonoBehaviour 
{
	bool isDead;
	
	void Awake()
	{
		GameManager.Singleton().SetPlayerObject(gameObject);
	}
	
	public void HealthChanged(int aCurrentHealth)
	{
		if (aCurrentHealth <= 0) {
			isDead = true;
			GameManager.Singleton().LoseGame();
		}
	}

	public bool IsDead()
	{
		return isDead;
	}
}
