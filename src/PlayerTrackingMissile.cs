/*
 * Flies straight at moveSpeed after spawning, then after delayTilHomingSecs steers its velocity
 * toward the player every physics step. Once homing, it explodes on any collision; it also
 * explodes when its health reaches zero. Being grabbed turns off homing and collision explosions,
 * freezes its physics, stops its audio and hides its trail.
 */
using UnityEngine;

public class PlayerTrackingMissile : MonoBehaviour 
{
	public Explosion explosionPrefab;
	public TrailRenderer trail;
		
	public float delayTilHomingSecs = 1.0f;
	public float moveSpeed = 20.0f;
	public float turnSpeed = 2.0f;
	
	bool isHoming;
	bool isDisabled;
	float spawnTime;

	void Start()
	{
		spawnTime = Time.time;
		isHoming = false;
		isDisabled = false;
		rigidbody.velocity = transform.forward * moveSpeed;
	}
	
	void FixedUpdate() 
	{
		// Collisions during this delay do nothing, because OnCollisionEnter checks isHoming.
		if (Time.time - spawnTime >= delayTilHomingSecs) {
			isHoming = true;
		}
		
		if (isHoming && !isDisabled) {
			HomeInOnPlayer();
		}
	}

	void OnCollisionEnter(Collision aCollision)
	{
		if (isHoming && !isDisabled) {
			Explode();
		}
	}

	public void HealthChanged(int aCurrentHealth)
	{
		if (aCurrentHealth <= 0) {
			Explode();
		}
	}

	public void WillBeGrabbed()
	{
		isDisabled = true;
		if (!rigidbody.isKinematic) {
			rigidbody.velocity = Vector3.zero;
			rigidbody.isKinematic = true;
		}		
		audio.Stop();
		trail.enabled = false;
	}

	void HomeInOnPlayer()
	{
		Vector3 oldVel = rigidbody.velocity;
		Vector3 desiredVelDir = (GameManager.Singleton().PlayerPos() - transform.position).normalized;
		Vector3 desiredVel = desiredVelDir * moveSpeed;
		// Lerps by step × turnSpeed: with a 0.02 s step and turnSpeed 2, each step moves 4% of the
		// way to the desired velocity, so the speed drops during sharp turns.
		Vector3 newVel = Vector3.Lerp(oldVel, desiredVel, Time.fixedDeltaTime * turnSpeed);
		rigidbody.velocity = newVel;
		transform.LookAt(transform.position + newVel);
	}
	
	void Explode()
	{
        Instantiate(explosionPrefab, transform.position, Quaternion.identity);
		Destroy(gameObject);
	}
}
