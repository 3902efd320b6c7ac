// A plain stand-in for the Unity engine, written for this project from the scripts' calls: not Unity's code.
// Objects, components and the frame loop that calls the scripts' messages by name.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
	}

	public class GameObject : Object
	{
		/// <summary>Every object of the loaded scene.</summary>
		public static List<GameObject> s_Scene = new List<GameObject>();
		public string tag = "Untagged";
		public Transform transform;
		bool m_Active = true;
		internal List<Component> m_Components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			s_Scene.Add(this);
		}

		public bool activeSelf { get { return m_Active; } }

		public void SetActive(bool value)
		{
			bool enabling = value && !m_Active;
			m_Active = value;
			if (enabling)
			{
				foreach (Component component in m_Components.ToArray())
				{
					Engine.Call(component, "OnEnable");
				}
			}
		}

		/// <summary>Adds a component and sends it Awake, then OnEnable when the object is active.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			m_Components.Add(component);
			Engine.Call(component, "Awake");
			if (m_Active)
			{
				Engine.Call(component, "OnEnable");
			}
			return component;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component component in m_Components)
			{
				if (component is T found)
				{
					return found;
				}
			}
			return null;
		}

		public static GameObject Find(string name)
		{
			return s_Scene.Find(g => g.m_Active && g.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return s_Scene.FindAll(g => g.m_Active && g.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
	}

	public class MonoBehaviour : Component
	{
		internal bool m_Started;

		/// <summary>Calls the method by name after the given seconds of game time.</summary>
		public void Invoke(string methodName, float time)
		{
			Engine.s_Invokes.Add((this, methodName, Engine.time + time));
		}
	}

	/// <summary>
	/// The host's side of the stand-in: it steps frames of game time and drops a scene.
	/// </summary>
	public static class Engine
	{
		public static float frameLength = 0.05f;
		public static float time;
		internal static List<(MonoBehaviour behaviour, string method, float due)> s_Invokes = new List<(MonoBehaviour, string, float)>();
		static Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

		public static int pendingInvokes { get { return s_Invokes.Count; } }

		/// <summary>
		/// One frame: Start for active behaviours not yet started, Update for the started ones, then
		/// every Invoke that has come due, earliest first. The frame's input is cleared after Update.
		/// </summary>
		public static void Step()
		{
			time += frameLength;
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				if (!behaviour.m_Started && behaviour.gameObject.activeSelf)
				{
					behaviour.m_Started = true;
					Call(behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				if (behaviour.m_Started && behaviour.gameObject.activeSelf)
				{
					Call(behaviour, "Update");
				}
			}
			Input.Clear();

			while (true)
			{
				int next = -1;
				for (int i = 0; i < s_Invokes.Count; i++)
				{
					if (s_Invokes[i].due <= time && (next < 0 || s_Invokes[i].due < s_Invokes[next].due))
					{
						next = i;
					}
				}
				if (next < 0)
				{
					break;
				}
				var invoke = s_Invokes[next];
				s_Invokes.RemoveAt(next);
				Call(invoke.behaviour, invoke.method);
			}
		}

		/// <summary>Drops the scene's objects and their pending invokes.</summary>
		public static void Clear()
		{
			GameObject.s_Scene.Clear();
			s_Invokes.Clear();
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject gameObject in GameObject.s_Scene.ToArray())
			{
				foreach (Component component in gameObject.m_Components)
				{
					if (component is MonoBehaviour behaviour)
					{
						behaviours.Add(behaviour);
					}
				}
			}
			return behaviours;
		}

		/// <summary>Calls a parameterless method by name, public or not, if the target has one.</summary>
		internal static void Call(object target, string method)
		{
			var key = (target.GetType(), method);
			if (!s_Methods.TryGetValue(key, out MethodInfo info))
			{
				info = key.Item1.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				s_Methods[key] = info;
			}
			info?.Invoke(target, null);
		}
	}
}
