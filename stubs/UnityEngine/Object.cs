// Stand-in for the Unity engine: objects, components, transforms and messages. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public class Object {
		internal virtual bool Alive() { return true; }

		// A destroyed object tests false and equals null.
		public static implicit operator bool(Object aObject) { return !ReferenceEquals(aObject, null) && aObject.Alive(); }
		public static bool operator ==(Object aA, Object aB) { return aA ? ReferenceEquals(aA, aB) : !aB; }
		public static bool operator !=(Object aA, Object aB) { return !(aA == aB); }
		public override bool Equals(object aOther) { return ReferenceEquals(this, aOther); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object aOriginal, Vector3 aPosition, Quaternion aRotation) {
			var map = new Dictionary<Object, Object>();
			GameObject copy = Copy(aOriginal as GameObject ?? ((Component)aOriginal).gameObject, null, map);
			// Fields that refer inside the copied hierarchy are pointed at the copies.
			foreach (Object o in map.Values) {
				if (!(o is Component) || o is Transform) {
					continue;
				}
				for (Type t = o.GetType(); t != typeof(Object); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object value = f.GetValue(o);
						if (value is Object[] array) {
							array = (Object[])array.Clone();
							for (int i = 0; i < array.Length; ++i) {
								array[i] = Map(array[i], map);
							}
							f.SetValue(o, array);
						} else if (value is Object single) {
							f.SetValue(o, Map(single, map));
						}
					}
				}
			}
			copy.transform.position = aPosition;
			copy.transform.rotation = aRotation;
			// Awake runs on every copied script even where the copy is inactive, unlike Unity,
			// which waits until the object is active.
			foreach (MonoBehaviour b in copy.GetComponentsInChildren<MonoBehaviour>()) {
				Loop.Call(b, "Awake");
			}
			return map[aOriginal];
		}

		static GameObject Copy(GameObject aSource, Transform aParent, Dictionary<Object, Object> aMap) {
			GameObject copy = new GameObject();
			copy.layer = aSource.layer;
			copy.activeSelf = aSource.activeSelf;
			copy.transform.parent = aParent;
			copy.transform.localPosition = aSource.transform.localPosition;
			copy.transform.localRotation = aSource.transform.localRotation;
			copy.transform.localScale = aSource.transform.localScale;
			aMap[aSource] = copy;
			aMap[aSource.transform] = copy.transform;
			foreach (Component c in aSource.components) {
				if (!(c is Transform)) {
					Component clone = (Component)c.MemberwiseClone();
					copy.components.Add(clone);
					aMap[c] = clone;
				}
			}
			foreach (Transform child in aSource.transform) {
				Copy(child.gameObject, copy.transform, aMap);
			}
			return copy;
		}

		// Materials are per copy, so tinting one copy leaves the others alone.
		static Object Map(Object aObject, Dictionary<Object, Object> aMap) {
			if (aObject is Material material) {
				return new Material { color = material.color };
			}
			return !ReferenceEquals(aObject, null) && aMap.TryGetValue(aObject, out Object copy) ? copy : aObject;
		}

		/// <summary>
		/// Accepts only a GameObject, unlike Unity, whose Destroy also removes a single component
		/// or asset.
		/// </summary>
		public static void Destroy(GameObject aObject) {
			Loop.doomed.Add(aObject);
		}
	}

	public class GameObject : Object {
		public int layer;
		internal bool activeSelf = true;
		public readonly Transform transform;
		internal bool destroyed;
		internal List<Component> components = new List<Component>();

		public GameObject() {
			transform = AddComponent<Transform>();
			Loop.Objects.Add(this);
		}

		internal override bool Alive() { return !destroyed; }

		internal bool activeInHierarchy { get { return activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Only sets the flag, unlike Unity, which also calls OnEnable or OnDisable and, on first
		/// activation, Awake.
		/// </summary>
		public void SetActive(bool aActive) { activeSelf = aActive; }

		/// <summary>
		/// Calls no Awake, unlike Unity, which runs Awake at once on a script added to an active
		/// object.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : class {
			foreach (Component c in components) {
				if (c is T t) {
					return t;
				}
			}
			return null;
		}

		/// <summary>
		/// Includes inactive children, unlike Unity, whose default leaves them out.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : class {
			var found = new List<T>();
			foreach (Component c in components) {
				if (c is T t) {
					found.Add(t);
				}
			}
			foreach (Transform child in transform) {
				found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			}
			return found.ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		internal override bool Alive() { return gameObject; }

		public Transform transform { get { return gameObject.transform; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return gameObject.GetComponentsInChildren<T>(); }

		public void SendMessage(string aName, SendMessageOptions aOptions) { Loop.Send(gameObject, aName, null); }
		public void SendMessage(string aName, object aValue, SendMessageOptions aOptions) { Loop.Send(gameObject, aName, aValue); }
	}

	public enum SendMessageOptions { DontRequireReceiver }

	public class MonoBehaviour : Component {
		internal bool started;
	}

	public class Transform : Component, IEnumerable {
		public Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		// Keeps the world position and rotation.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				rotation = r;
				position = p;
			}
		}

		public Vector3 position {
			get { return parent ? parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition) : localPosition; }
			set {
				if (parent) {
					Vector3 local = Quaternion.Inverse(parent.rotation) * (value - parent.position);
					Vector3 scale = parent.lossyScale;
					localPosition = new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
				} else {
					localPosition = value;
				}
			}
		}

		public Quaternion rotation {
			get { return parent ? parent.rotation * localRotation : localRotation; }
			set { localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value; }
		}

		public Vector3 lossyScale { get { return parent ? Vector3.Scale(parent.lossyScale, localScale) : localScale; } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformDirection(Vector3 aDirection) { return rotation * aDirection; }
		public void LookAt(Vector3 aTarget) { rotation = Quaternion.LookRotation(aTarget - position); }

		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
	}
}
