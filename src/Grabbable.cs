/*
 * Moves a grabbable object through the states idle, moving to the grabber, grabbed, thrown and
 * exploded. GrabbedByTransform starts a grab, and 0.3 s later Update snaps the object onto the
 * grabbing transform and parents it there. Thrown releases it as a physics body aimed at a target.
 * It explodes on hitting something that is not on layer 8 and has no TentaclesController, or after
 * 3 s in flight, and it destroys itself 0.3 s after exploding. HealthChanged, sent by
 * HealthHandler, plays the hurt or vulnerable animation.
 */
using UnityEngine;

public class Grabbable : MonoBehaviour 
{
	public Animation anims;
	
	public float thrownSpeed = 80.0f;

	public float spinSpeed = 5.0f;

	public Explosion explosionPrefab;

	public Vector3 grabbedScale = new Vector3(1.0f, 1.0f, 1.0f);

	/// <summary>
	/// Filled in Start from this object's own components rather than serialized.
	/// </summary>
	[System.NonSerialized]
	public HealthHandler healthHandler;

	[System.NonSerialized]
	public Highlighter highlighter;

	TrailRenderer trail;

	GrabState state;
	float stateChangeTime;
	float lastDamageTime;
    
	Transform grabbingTransform;
	Vector3 origScale;

	void Start()
    {
		healthHandler = GetComponent<HealthHandler>();
		highlighter = GetComponent<Highlighter>();		
        trail = GetComponent<TrailRenderer>();

        state = GrabState.Idle;
		// Set far in the past so the one-second hurt guard in Update does not hold back the idle
		// animation at the start.
		lastDamageTime = -5000.0f;

		if (anims) {
			// Every clip blends and plays once; idle alone is then set to loop.
			foreach (AnimationState anim in anims) {
				anim.blendMode = AnimationBlendMode.Blend;
				anim.wrapMode = WrapMode.Once;
			}
			anims["idle"].wrapMode = WrapMode.Loop;
			anims.Play("idle");
		}
    }

	void Update()
	{
		if (state == GrabState.Idle) {
			// Returns to idle only when the object is still alive and at least a second has passed
			// since the last damage, which gives the hurt clip time to play.
			if (anims && healthHandler.Health() > 0 && !anims.IsPlaying("idle") && Time.time - lastDamageTime > 1.0f) {
				anims.CrossFade("idle", 0.2f);
			}
		} else if (state == GrabState.MovingToGrabber) {
			if (Time.time >= stateChangeTime + 0.3f) {
				// The object moves to layer 8 only once it reaches the grabber, not when the grab
				// starts.
				GetComponent<LayerChanger>().ChangeToPlayerLayer();
				if (anims) {
					anims.CrossFade("grabbed", 0.2f);
				}
				transform.position = grabbingTransform.position;
				transform.rotation = grabbingTransform.rotation;
				// Parenting makes it follow the grabbing transform from now on.
				transform.parent = grabbingTransform;
				state = GrabState.Grabbed;
			}
        } else if (state == GrabState.Grabbed) {
			// Do not apply the stretched scale of a monster to this object.
			Vector3 parentScale = transform.parent.lossyScale;
			// Dividing by the parent's world scale cancels it out: with a parent scale of (2, 1,
			// 1) and a grabbedScale of 1, local x becomes 0.5, so world x stays 1.
			transform.localScale = new Vector3(grabbedScale.x / parentScale.x, grabbedScale.y / parentScale.y, grabbedScale.z / parentScale.z);
        } else if (state == GrabState.Thrown) {
			// Highlighted again every frame because Highlighter clears the tint after
			// autoUnhighlightSecs without a call.
			highlighter.Highlight(Color.red);
			if (Time.time >= stateChangeTime + 3.0f) {
				Explode();
			}
		} else if (state == GrabState.Exploded) {
			if (Time.time >= stateChangeTime + 0.3f) {
            	Destroy(gameObject);
			}
        }
	}

	void OnCollisionEnter(Collision aCollision)
	{
		// Hits on layer 8 or on any collider with a TentaclesController do not end the throw.
		if (state == GrabState.Thrown && aCollision.collider.gameObject.layer != 8 &&
			!aCollision.collider.GetComponent<TentaclesController>()) {
			Explode();
		}
	}
	
	public void HealthChanged(int aHealth)
	{
		if (aHealth > 0) {
			if (anims) {
				anims.CrossFade("hurt", 0.2f);
			}
			lastDamageTime = Time.time;
		} else if (anims && (aHealth <= 0) && !anims.IsPlaying("vulnerable")) {
			anims.CrossFade("vulnerable", 0.3f);
		}
	}

	public void GrabbedByTransform(Transform aTransform)
	{
		SendMessage("WillBeGrabbed", SendMessageOptions.DontRequireReceiver);
		grabbingTransform = aTransform;
		state = GrabState.MovingToGrabber;
		stateChangeTime = Time.time;
	}

	public void Thrown(Vector3 aFromPos, Vector3 aToPos)
	{
		GetComponent<LayerChanger>().ChangeToThrownByPlayerLayer();
		transform.parent = null;
		transform.position = aFromPos;
		state = GrabState.Thrown;
		stateChangeTime = Time.time;
		rigidbody.isKinematic = false;
		// Aims along the line from the start point to the target at thrownSpeed, whatever the
		// distance between them.
		rigidbody.velocity = (aToPos - aFromPos).normalized * thrownSpeed;
		rigidbody.angularVelocity = Random.onUnitSphere * spinSpeed;
		trail.enabled = true;
	}
	
	public bool IsGrabbable()
	{
		// Only idle objects can be picked up; grabbed, thrown or exploding ones cannot.
		return (state == GrabState.Idle);
	}

	void Explode()
	{
		rigidbody.velocity = Vector3.zero;
		// Made kinematic so it stays in place during the 0.3 s before Update destroys it.
		rigidbody.isKinematic = true;
		state = GrabState.Exploded;
		stateChangeTime = Time.time;
        Instantiate(explosionPrefab, transform.position, Quaternion.identity);
	}
}
