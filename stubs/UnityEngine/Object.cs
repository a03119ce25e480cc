// Stand-in for the Unity engine: objects, components and their copies, no editor and no renderer.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {

	public class Object {
		public string name;

		/// <summary>
		/// Copies a GameObject with every component into the scene. A field that points at the
		/// original object or one of its components points at the copy's.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object {
			GameObject source = original as GameObject;
			GameObject copy = (GameObject)source.MemberwiseClone();
			copy.name += "(Clone)";
			copy.components = source.components.ConvertAll(c => (Component)c.MemberwiseClone());
			foreach (Component c in copy.components) {
				c.started = false;
				for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object value = f.GetValue(c);
						if (value == source) {
							f.SetValue(c, copy);
						} else if (value is Component && ((Component)value).gameObject == source) {
							f.SetValue(c, copy.components[source.components.IndexOf((Component)value)]);
						}
					}
				}
			}
			SceneManager.objects.Add(copy);
			return copy as T;
		}

		/// <summary>
		/// Removes a GameObject, or only the given component, at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj) {
			SceneManager.destroyed.Add(obj);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool started;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {
		public static void print(object message) {
			Debug.Log(message);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;

		// Nothing is parented here, so the local position is the world one.
		public Vector3 localPosition {
			get { return position; }
			set { position = value; }
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal List<Component> components = new List<Component>();
		public bool activeSelf { get; private set; } = true;

		/// <summary>
		/// A new object goes into the current scene, with its Transform.
		/// </summary>
		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			SceneManager.objects.Add(this);
		}

		public Transform transform {
			get { return GetComponent<Transform>(); }
		}

		public T GetComponent<T>() {
			foreach (Component c in components) {
				if (c is T) return (T)(object)c;
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return SceneManager.objects.Find(o => o.activeSelf && o.tag == tag);
		}
	}

	public class RequireComponent : Attribute {
		public RequireComponent(Type type) {
		}
	}

	public class SerializeField : Attribute {
	}
}
