// Stand-in for Unity's object model (UnityEngine): objects, components and game objects, just the members the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// This removes the object at once, whereas Unity delays actual destruction until after the
		/// current frame's updates.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is Component component)
			{
				component.gameObject.components.Remove(component);
			}
			else if (obj is GameObject gameObject)
			{
				GameObject.all.Remove(gameObject);
			}
		}

		/// <summary>
		/// This gives only the name. Unity's own ToString adds the type in parentheses.
		/// </summary>
		public override string ToString()
		{
			return name;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public string tag
		{
			get { return gameObject.tag; }
		}

		public Rigidbody rigidbody
		{
			get { return GetComponent<Rigidbody>(); }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal static List<Coroutine> coroutines = new List<Coroutine>();

		internal bool awake;

		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine { routine = routine };
			if (routine.MoveNext())
			{
				coroutine.Begin();
				coroutines.Add(coroutine);
			}
			return coroutine;
		}

		// Once a frame, after the updates: resumes each coroutine whose wait has ended.
		internal static void RunCoroutines()
		{
			foreach (Coroutine coroutine in coroutines.ToArray())
			{
				WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
				if (coroutine.frame < Time.frameCount && (wait == null || Time.sinceLoad - coroutine.since >= wait.seconds))
				{
					if (coroutine.routine.MoveNext())
					{
						coroutine.Begin();
					}
					else
					{
						coroutines.Remove(coroutine);
					}
				}
			}
		}
	}

	public class Coroutine
	{
		internal IEnumerator routine;

		internal int frame;

		internal double since;

		internal void Begin()
		{
			frame = Time.frameCount;
			since = Time.sinceLoad;
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();

		internal List<Component> components = new List<Component>();

		public string tag = "Untagged";

		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			all.Add(this);
		}

		public Transform transform
		{
			get { return GetComponent<Transform>(); }
		}

		public Animation animation
		{
			get { return GetComponent<Animation>(); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this, name = name };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		// Calls the public method of that name on each component, with value where it takes one.
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (Component component in components.ToArray())
			{
				// GetMethod finds only public methods, whereas Unity's SendMessage also reaches
				// non-public ones.
				MethodInfo method = component.GetType().GetMethod(methodName);
				if (method != null)
				{
					method.Invoke(component, method.GetParameters().Length == 0 ? null : new object[] { value });
					received = true;
				}
			}
			if (!received)
			{
				// This prints a line where Unity, by default, logs an error.
				Console.WriteLine("SendMessage " + methodName + " has no receiver!");
			}
		}

		public static GameObject Find(string name)
		{
			return all.Find(gameObject => gameObject.activeSelf && gameObject.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return all.FindAll(gameObject => gameObject.activeSelf && gameObject.tag == tag).ToArray();
		}
	}

	public class Transform : Component
	{
		public Vector3 position;

		public Quaternion rotation = Quaternion.Euler(0f, 0f, 0f);

		// No parent hierarchy here: local and world position are one.
		public Vector3 localPosition
		{
			get { return position; }
			set { position = value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type)
		{
		}
	}
}
