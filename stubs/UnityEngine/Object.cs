// Stand-in for the Unity engine (UnityEngine): objects, GameObjects and components. Unity can't
// run here; this does its part for the game's scripts, small.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		private string objectName;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		/// <summary>
		/// This stub destroys at once, so the object compares equal to null on the next line.
		/// Unity's Destroy waits until the end of the current frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			DestroyImmediate(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			if ((object)obj == null || obj.destroyed)
			{
				return;
			}
			obj.destroyed = true;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray())
				{
					DestroyImmediate(child.gameObject);
				}
				go.transform.parent = null;
				Engine.objects.Remove(go);
			}
			else if (obj is Component component)
			{
				component.gameObject.components.Remove(component);
			}
		}

		/// <summary>
		/// A GameObject or component is cloned with its whole tree: components are copied with
		/// their serialized fields, and references into the tree point at the clones.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			if (original is Component component)
			{
				GameObject copy = Instantiate(component.gameObject);
				return (T)(Object)copy.components[component.gameObject.components.IndexOf(component)];
			}
			if (!(original is GameObject go))
			{
				Object clone = (Object)original.MemberwiseClone();
				clone.name = original.name + "(Clone)";
				return (T)clone;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(go, map);
			root.name = go.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
				}
			}
			Engine.AwakeTree(root);
			return (T)(Object)root;
		}

		private static GameObject CloneTree(GameObject go, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(go.name);
			copy.active = go.activeSelf;
			map[go] = copy;
			map[go.transform] = copy.transform;
			copy.transform.localPosition = go.transform.localPosition;
			copy.transform.localEulerAngles = go.transform.localEulerAngles;
			copy.transform.localScale = go.transform.localScale;
			foreach (Component component in go.components)
			{
				if (!(component is Transform))
				{
					map[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType(), true));
				}
			}
			foreach (Transform child in go.transform.children)
			{
				CloneTree(child.gameObject, map).transform.SetParent(copy.transform, false);
			}
			return copy;
		}

		// Serialized fields are the public ones and those marked [SerializeField], as in Unity.
		private static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
		{
			for (; type != null && type != typeof(Component) && type != typeof(object); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((field.IsPublic || field.IsDefined(typeof(SerializeField), false)) && !field.IsDefined(typeof(NonSerializedAttribute), false) && !field.IsInitOnly)
					{
						field.SetValue(to, CopyValue(field.GetValue(from), map));
					}
				}
			}
		}

		private static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value is Object obj)
			{
				Object copy;
				return map.TryGetValue(obj, out copy) ? copy : obj;
			}
			if (value is Array array)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
				{
					copy.SetValue(CopyValue(array.GetValue(i), map), i);
				}
				return copy;
			}
			if (value is IList list)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
				{
					copy.Add(CopyValue(item, map));
				}
				return copy;
			}
			if (value != null && !(value is string) && value.GetType().IsClass && value.GetType().IsDefined(typeof(SerializableAttribute), false))
			{
				object copy = Activator.CreateInstance(value.GetType(), true);
				CopyFields(value, copy, value.GetType(), map);
				return copy;
			}
			return value;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		internal bool active = true;

		public GameObject() : this("GameObject")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)Attach(new Transform());
			Engine.objects.Add(this);
		}

		public Transform transform { get; private set; }

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			// Only Awake is run here, on first activation. Unity also sends OnEnable or OnDisable
			// when the object's active state changes.
			active = value;
			Engine.AwakeTree(this);
		}

		internal Component Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component
		{
			T component = (T)Attach((Component)Activator.CreateInstance(typeof(T), true));
			Engine.AwakeTree(this);
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (Component component in components)
			{
				if (component is T found)
				{
					return found;
				}
			}
			return default(T);
		}

		/// <summary>
		/// Calls the method of that name, private too, on each component of an active object.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy)
			{
				return;
			}
			foreach (Component component in components.ToArray())
			{
				// A component with no matching method is skipped without any message. Unity's
				// default SendMessage logs an error when nothing receives the call.
				MethodInfo method = Engine.FindMethod(component.GetType(), methodName, value == null ? 0 : 1);
				if (method != null)
				{
					method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, value == null ? null : new object[] { value }, null);
				}
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName, object value = null)
		{
			gameObject.SendMessage(methodName, value);
		}
	}

	public class Behaviour : Component
	{
		[SerializeField]
		private bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			// This stub only stores the flag. Unity sends OnEnable or OnDisable when the flag
			// changes.
			set { isEnabled = value; }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;

		internal bool started;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}
}
