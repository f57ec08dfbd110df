// Stand-in for the Unity engine (UnityEngine): the frame loop that Unity runs and a scene would
// hold. The start and the tests call it to run frames and to clear the scene.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();

		private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>
		/// One frame: Start before the first Update, then Update on the enabled components of
		/// active objects.
		/// </summary>
		public static void Step(float deltaTime = 1f / 60f)
		{
			Time.deltaTime = deltaTime;
			List<MonoBehaviour> running = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
			{
				// A root's walk reaches its children, so each object is walked once.
				if (go.transform.parent == null)
				{
					AwakeTree(go);
				}
				foreach (Component component in go.components)
				{
					if (component is MonoBehaviour behaviour && go.activeInHierarchy)
					{
						running.Add(behaviour);
					}
				}
			}
			foreach (MonoBehaviour behaviour in running)
			{
				if (!behaviour.started && behaviour.enabled && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
				{
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in running)
			{
				if (behaviour.started && behaviour.enabled && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
				{
					Call(behaviour, "Update");
				}
			}
		}

		public static void Run(float seconds, float deltaTime = 1f / 60f)
		{
			for (float time = 0f; time < seconds; time += deltaTime)
			{
				Step(deltaTime);
			}
		}

		/// <summary>
		/// Clears the scene, PlayerPrefs and the loaded level, as a fresh start.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
			{
				Object.DestroyImmediate(go);
			}
			PlayerPrefs.DeleteAll();
			Application.loadedLevelName = string.Empty;
		}

		// Awake runs once, when a component first sits on an active object.
		internal static void AwakeTree(GameObject go)
		{
			if (!go.activeInHierarchy)
			{
				return;
			}
			foreach (Component component in go.components.ToArray())
			{
				if (component is MonoBehaviour behaviour && !behaviour.awoken)
				{
					behaviour.awoken = true;
					Call(behaviour, "Awake");
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				AwakeTree(child.gameObject);
			}
		}

		private static void Call(MonoBehaviour behaviour, string name)
		{
			MethodInfo method = FindMethod(behaviour.GetType(), name, 0);
			if (method != null)
			{
				method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}

		// The most derived method of that name, private ones of base classes too, as Unity finds
		// its messages.
		internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
		{
			string key = type.FullName + "." + name + "/" + parameterCount;
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
			{
				return found;
			}
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (method.Name == name && method.GetParameters().Length == parameterCount)
					{
						found = method;
						break;
					}
				}
			}
			methods[key] = found;
			return found;
		}
	}
}
