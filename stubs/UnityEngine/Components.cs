// Stand-in for the Unity engine: the built-in components and sphere physics. Nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public class Camera : Component {
		public Color backgroundColor;

		/// <summary>
		/// Takes the first camera on an active object, with no tag check, unlike Unity, which picks
		/// the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return Loop.All<Camera>().FirstOrDefault(); } }

		// A perspective with a 60 degree vertical field of view; z is the depth ahead.
		public Vector3 ScreenToWorldPoint(Vector3 aPosition) {
			float halfHeight = aPosition.z * MathF.Tan(30.0f * Mathf.Deg2Rad);
			float x = (aPosition.x / Screen.width * 2 - 1) * halfHeight * Screen.width / Screen.height;
			float y = (aPosition.y / Screen.height * 2 - 1) * halfHeight;
			return transform.position + transform.rotation * new Vector3(x, y, aPosition.z);
		}
	}

	public class Material : Object {
		public Color color = Color.white;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material[] materials = { new Material() };
	}

	public class TrailRenderer : Renderer {
	}

	public class TextMesh : Component {
		public string text;
	}

	public class AudioSource : Component {
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public enum WrapMode { Default, Once, Loop }

	public enum AnimationBlendMode { Blend }

	public class AnimationState {
		public string name;
		public float length;
		public WrapMode wrapMode;
		public AnimationBlendMode blendMode;
	}

	/// <summary>
	/// Named clips. The clip last started plays while it loops or until its length has run out.
	/// </summary>
	public class Animation : Component, IEnumerable {
		public WrapMode wrapMode;
		public List<AnimationState> clips = new List<AnimationState>();
		AnimationState playing;
		float startTime;

		public AnimationState this[string aName] { get { return clips.Find(c => c.name == aName); } }
		public IEnumerator GetEnumerator() { return clips.GetEnumerator(); }

		public void Play(string aName) {
			playing = this[aName];
			startTime = Time.time;
		}

		/// <summary>
		/// Switches at once and ignores the fade length, unlike Unity, which blends over it.
		/// </summary>
		public void CrossFade(string aName, float aFadeLength) { Play(aName); }

		public bool IsPlaying(string aName) {
			if (playing == null || playing.name != aName) {
				return false;
			}
			WrapMode mode = playing.wrapMode == WrapMode.Default ? wrapMode : playing.wrapMode;
			return mode == WrapMode.Loop || Time.time - startTime < playing.length;
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
	}

	/// <summary>
	/// A sphere of radius times the x of the world scale.
	/// </summary>
	public class Collider : Component {
		public float radius = 0.5f;

		internal float WorldRadius() { return radius * transform.lossyScale.x; }
	}

	public class CharacterController : Collider {
		/// <summary>
		/// Moves by the whole motion with no collisions, unlike Unity, whose controller slides
		/// along colliders.
		/// </summary>
		public void Move(Vector3 aMotion) { transform.position += aMotion; }
	}

	public class Collision {
		public Collider collider;
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static Collider[] OverlapSphere(Vector3 aCenter, float aRadius) {
			return Loop.All<Collider>().Where(c => Vector3.Distance(aCenter, c.transform.position) <= aRadius + c.WorldRadius()).ToArray();
		}

		public static RaycastHit[] RaycastAll(Vector3 aOrigin, Vector3 aDirection, float aDistance) {
			Vector3 direction = aDirection.normalized;
			return Loop.All<Collider>().Where(c => {
				Vector3 nearest = aOrigin + direction * Mathf.Clamp(Vector3.Dot(c.transform.position - aOrigin, direction), 0, aDistance);
				return Vector3.Distance(nearest, c.transform.position) <= c.WorldRadius();
			}).Select(c => new RaycastHit { collider = c }).ToArray();
		}

		// Moves the bodies, then tells each object of a pair that has just come to touch.
		internal static void Step() {
			foreach (Rigidbody body in Loop.All<Rigidbody>()) {
				if (!body.isKinematic) {
					body.transform.position += body.velocity * Time.fixedDeltaTime;
				}
			}
			var now = new HashSet<(Collider, Collider)>();
			List<Collider> colliders = Loop.All<Collider>();
			foreach (Collider a in colliders) {
				foreach (Collider b in colliders) {
					// Any two overlapping colliders raise OnCollisionEnter even with no Rigidbody
					// at all, which Unity requires on at least one of them.
					if (a.gameObject != b.gameObject && Vector3.Distance(a.transform.position, b.transform.position) <= a.WorldRadius() + b.WorldRadius()) {
						now.Add((a, b));
						if (!touching.Contains((a, b))) {
							Loop.Send(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
						}
					}
				}
			}
			touching = now;
		}
	}
}
