// Stand-in for the Unity engine (UnityEngine): objects, components and transforms, plainly.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string m_name;
		internal bool m_destroyed;

		public virtual string name { get { return m_name; } set { m_name = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) { return IsNull(a) && IsNull(b) || ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && IsNull(this); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public static Object Instantiate(Object original) { return Engine.Clone((GameObject)original, null); }
		/// <summary>
		/// The rotation argument is ignored here, unlike Unity, which applies it to the copy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone((GameObject)original, position); }
		public static void Destroy(Object obj, float t = 0f) { Engine.DestroyLater(obj, t); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			go.transform.root.gameObject.m_keep = true;
		}
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.Objects)
				if (go.activeInHierarchy && go.GetComponent(type)) return go.GetComponent(type);
			return null;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> m_components = new List<Component>();
		internal bool m_keep, m_template;
		bool m_active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.Created(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_active; } }
		public bool activeInHierarchy { get { return m_active && !m_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (m_active == value) return;
			m_active = value;
			if (value && activeInHierarchy && !m_template) Engine.Activate(this);
		}

		internal void Attach(Component c) { c.gameObject = this; m_components.Add(c); }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			Engine.Added(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> list = new List<T>();
			Collect(this, list, includeInactive);
			return list.ToArray();
		}
		static void Collect<T>(GameObject go, List<T> list, bool includeInactive)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.m_components) if (c is T t) list.Add(t);
			foreach (Transform child in go.transform.m_children) Collect(child.gameObject, list, includeInactive);
		}

		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in m_components.ToArray())
				if (c is MonoBehaviour mb) Engine.Call(mb, methodName, value, true);
		}

		/// <summary>
		/// The whole name is compared here; Unity also accepts a path such as "Parent/Child" and
		/// searches the hierarchy with it.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.Objects) if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
		/// <summary>
		/// Any tag string is searched here and an unknown tag gives null, unlike Unity, which
		/// throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.Objects) if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;
		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				// Only enabling calls a method here; disabling does not call OnDisable, unlike
				// Unity.
				if (value && this is MonoBehaviour mb && mb.m_awoken && gameObject.activeInHierarchy) Engine.Call(mb, "OnEnable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken, m_started;

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Engine.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
	}

	public class Coroutine { }

	public class Transform : Component
	{
		Transform m_parent;
		internal List<Transform> m_children = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles = Vector3.zero;

		public Transform parent
		{
			get { return m_parent; }
			set
			{
				if (m_parent != null) m_parent.m_children.Remove(this);
				// localPosition is left unchanged, so the world position moves with the new
				// parent, unlike Unity's parent setter, which keeps the world position.
				m_parent = value;
				if (value != null) value.m_children.Add(this);
			}
		}
		public Transform root { get { return m_parent == null ? this : m_parent.root; } }

		// 只有位移, 不含父节点的缩放与旋转
		public Vector3 position
		{
			get { return m_parent == null ? localPosition : m_parent.position + localPosition; }
			set { localPosition = m_parent == null ? value : value - m_parent.position; }
		}

		// 界面平面内绕 z 轴的旋转
		public Vector3 up
		{
			get
			{
				double z = localEulerAngles.z * Math.PI / 180.0;
				return new Vector3((float)-Math.Sin(z), (float)Math.Cos(z), 0f);
			}
		}
		public void Rotate(Vector3 eulerAngles) { localEulerAngles = localEulerAngles + eulerAngles; }
		public void Translate(Vector3 translation) { localPosition = localPosition + translation; }
	}
}
