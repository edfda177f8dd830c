// A plain stand-in for the Unity engine: objects, components and the few built-in components the
// scripts use. Only what the scripts, the example host and the tests call is here.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// Only whole objects are ever destroyed by the scripts.
		public static void Destroy(Object obj)
		{
			// Destruction is immediate here, whereas Unity waits for the end of the frame. A
			// component passed in is left in place, unlike Unity, which removes it.
			GameObject go = obj as GameObject;
			if (go != null)
			{
				go.Unload();
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).kept = true;
		}

		// Copies the object's components with their fields; the copy is not started yet.
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// Unlike Unity, children are not copied. Fields are copied shallowly without
			// remapping, so a copy's references to the source's own objects still point at the
			// source.
			GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.SetActive(source.activeSelf);
			foreach (Component c in source.components.Skip(1))
			{
				Component clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				clone.started = false;
				copy.components.Add(clone);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (original is GameObject)
			{
				return (T)(object)copy;
			}
			return (T)(object)copy.components[source.components.IndexOf((Component)(object)original)];
		}

		internal virtual bool Gone()
		{
			return destroyed;
		}

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.Gone();
			bool bNull = (object)b == null || b.Gone();
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool kept;

		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public static GameObject Find(string name)
		{
			return all.Find(o => o.name == name && o.activeInHierarchy);
		}

		// Destroys this object and its children; they stop touching anything.
		internal void Unload()
		{
			destroyed = true;
			all.Remove(this);
			Engine.touching.RemoveAll(pair => pair.Contains(this));
			if (transform.parent != null)
			{
				transform.parent.children.Remove(transform);
			}
			foreach (Transform child in transform.children.ToArray())
			{
				child.gameObject.Unload();
			}
		}
	}

	public class Component : Object
	{
		internal bool started;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		internal override bool Gone()
		{
			return gameObject.Gone();
		}
	}

	public class MonoBehaviour : Component
	{
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		/// <summary>
		/// A plain world-space field: moving a parent here does not move its children, unlike
		/// Unity.
		/// </summary>
		public Vector3 position;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				// Setting null throws here, on the null value, unlike Unity, where null detaches
				// the transform.
				value.children.Add(this);
			}
		}

		// A child turns with its parent.
		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		// Faces the point, keeping the world's up as up.
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			float length = d.magnitude;
			if (length == 0f)
			{
				return;
			}
			float yaw = Mathf.Rad2Deg * (float)System.Math.Atan2(d.x, d.z);
			float pitch = -Mathf.Rad2Deg * (float)System.Math.Asin(d.y / length);
			rotation = Quaternion.AngleAxis(yaw, Vector3.up) * Quaternion.AngleAxis(pitch, Vector3.right);
		}

		// Turns about an axis of its own.
		public void Rotate(Vector3 axis, float angle)
		{
			localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
		}
	}

	public class RectTransform : Transform
	{
	}

	public class Collider : Component
	{
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	// There is no sound device: playing prints a line naming the source, or the clip of a one-shot.
	public class AudioSource : Component
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			System.Console.WriteLine("[AUDIO] " + name);
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			System.Console.WriteLine("[AUDIO] one-shot " + clip.name);
		}
	}

	public class AudioClip : Object
	{
	}

	public class Material : Object
	{
	}
}
