/*
 * Tracks an object's team and hit points. TakeDamage lowers the points and sends HealthChanged
 * with the new value to the object's scripts, and reaching zero or below marks the object dead for
 * good. When regenerates is set, Update restores one point about every second once regenSecs have
 * passed without damage.
 */
using UnityEngine;

public class HealthHandler : MonoBehaviour 
{
	public Team team;
	public int maxHealth = 1;
	public bool regenerates;
	public float regenSecs = 10.0f;
	
	int health;
	bool isDead;
	float lastDamageTime;
	float lastRegenTick;
	bool isRegenerating;

	void Awake () 
	{
		isDead = false;
		health = maxHealth;
	}

	void Update()
	{
		if (!isDead && regenerates && health < maxHealth && Time.time - lastDamageTime >= regenSecs) {
			isRegenerating = true;
			// With the default of 10 s, damage taken at t = 10 starts healing at t = 20, and a
			// point is added about every second after that.
			if (Time.time - lastRegenTick > 1.0f) {
				health++;
				lastRegenTick = Time.time;
			}
		} else {
			isRegenerating = false;
		}
	}

	public bool IsRegenerating()
	{
		return isRegenerating;
	}

	public int Health()
	{
		return health;
	}
	
	public void TakeDamage(int aDamage)
	{
		lastDamageTime = Time.time;
		if (!isDead) {
			health -= aDamage;
			SendMessage("HealthChanged", health, SendMessageOptions.DontRequireReceiver);			
	        if (health <= 0) {
				isDead = true;
	        }
		}
	}
}
