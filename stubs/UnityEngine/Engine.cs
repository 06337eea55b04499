// Stand-in for the Unity engine's player loop: scenes, prefabs, frames, messages, invokes and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class InvokeEntry { public MonoBehaviour target; public string method; public double due; public float rate; }
		class Routine { public MonoBehaviour owner; public IEnumerator body; public object wait; public double since; public int frame; }

		static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<GameObject>> s_prefabs = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
		static List<GameObject> s_objects = new List<GameObject>();
		static List<InvokeEntry> s_invokes = new List<InvokeEntry>();
		static List<Routine> s_routines = new List<Routine>();
		static List<KeyValuePair<Object, double>> s_destroys = new List<KeyValuePair<Object, double>>();
		static List<MonoBehaviour> s_toAwake;
		static int s_templateDepth;
		internal static int s_frame;
		static string s_pendingLevel;
		internal static HashSet<KeyCode> s_keys = new HashSet<KeyCode>(), s_nextKeys = new HashSet<KeyCode>();
		internal static double s_now;

		public static bool Quit { get; internal set; }
		public static string ResourcesRoot = AppContext.BaseDirectory + "Resources";
		public static IEnumerable<GameObject> Objects { get { return s_objects.Where(go => !go.m_destroyed).ToList(); } }

		public static void RegisterScene(string name, Action build) { s_scenes[name] = build; }
		public static void RegisterPrefab(string name, Func<GameObject> build) { s_prefabs[name] = build; }
		internal static bool HasPrefab(string name) { return s_prefabs.ContainsKey(name); }

		// 预制体模板: 不在场景中, 只供 Instantiate 复制
		public static GameObject Prefab(string name)
		{
			s_templateDepth++;
			try { return s_prefabs.ContainsKey(name) ? s_prefabs[name]() : new GameObject(name); }
			finally { s_templateDepth--; }
		}

		public static void PressKey(KeyCode key) { s_nextKeys.Add(key); }

		public static void Reset()
		{
			foreach (GameObject go in s_objects.ToList()) DestroyNow(go);
			s_objects.Clear(); s_invokes.Clear(); s_routines.Clear(); s_destroys.Clear();
			s_keys.Clear(); s_nextKeys.Clear();
			s_now = 0; s_pendingLevel = null; Quit = false;
			Application.loadedLevelName = string.Empty;
			Time.timeScale = 1f;
		}

		internal static void Created(GameObject go)
		{
			go.m_template = s_templateDepth > 0;
			if (!go.m_template) s_objects.Add(go);
		}

		internal static void Added(Component c)
		{
			if (c is MonoBehaviour mb && !c.gameObject.m_template)
			{
				if (s_toAwake != null) s_toAwake.Add(mb);
				else if (c.gameObject.activeInHierarchy) Wake(mb);
			}
		}

		static void Wake(MonoBehaviour mb)
		{
			if (mb.m_awoken || mb.m_destroyed) return;
			mb.m_awoken = true;
			Call(mb, "Awake");
			if (mb.enabled) Call(mb, "OnEnable");
		}

		internal static void Activate(GameObject go)
		{
			foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>())
			{
				if (!mb.m_awoken) Wake(mb);
				else if (mb.enabled) Call(mb, "OnEnable");
			}
		}

		public static void LoadLevel(string name)
		{
			foreach (GameObject go in s_objects.ToList())
				if (!go.m_destroyed && !go.transform.root.gameObject.m_keep) DestroyNow(go);
			s_objects.RemoveAll(go => go.m_destroyed);
			Application.loadedLevelName = name;
			s_toAwake = new List<MonoBehaviour>();
			// A name never given to RegisterScene throws KeyNotFoundException here; Unity does not
			// throw but logs an error that the level cannot be loaded.
			s_scenes[name]();
			List<MonoBehaviour> list = s_toAwake;
			s_toAwake = null;
			foreach (MonoBehaviour mb in list) if (mb.gameObject.activeInHierarchy) Wake(mb);
		}
		internal static void LoadLevelAtFrameEnd(string name) { s_pendingLevel = name; }

		// 一帧: Start, Update, 到期的 Invoke, 协程, 延迟销毁, 切换场景
		public static void Frame(float seconds)
		{
			s_frame++;
			s_keys = s_nextKeys;
			s_nextKeys = new HashSet<KeyCode>();
			Time.deltaTime = seconds * Time.timeScale;
			double end = s_now + Time.deltaTime;
			s_now = end;
			List<MonoBehaviour> live = Behaviours();
			foreach (MonoBehaviour mb in live)
				if (!mb.m_started && Runs(mb)) { mb.m_started = true; Call(mb, "Start"); }
			foreach (MonoBehaviour mb in live)
				if (mb.m_started && Runs(mb)) Call(mb, "Update");
			RunInvokes(end);
			s_now = end;
			foreach (Routine r in s_routines.ToList())
				if (r.owner.m_destroyed) s_routines.Remove(r);
				else if (Ready(r)) Step(r);
			foreach (var d in s_destroys.ToList())
				if (d.Value <= s_now) { s_destroys.Remove(d); DestroyNow(d.Key); }
			s_objects.RemoveAll(go => go.m_destroyed);
			if (s_pendingLevel != null)
			{
				string level = s_pendingLevel;
				s_pendingLevel = null;
				LoadLevel(level);
			}
			s_keys.Clear();
		}

		static bool Runs(MonoBehaviour mb) { return !mb.m_destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in s_objects.ToList())
				foreach (Component c in go.m_components) if (c is MonoBehaviour mb && mb.m_awoken) list.Add(mb);
			return list;
		}

		#region Invoke
		internal static void AddInvoke(MonoBehaviour target, string method, float delay, float rate)
		{
			s_invokes.Add(new InvokeEntry { target = target, method = method, due = s_now + delay, rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			s_invokes.RemoveAll(e => e.target == (object)target && (method == null || e.method == method));
		}

		static void RunInvokes(double end)
		{
			while (true)
			{
				s_invokes.RemoveAll(e => e.target.m_destroyed);
				InvokeEntry next = null;
				foreach (InvokeEntry e in s_invokes) if (e.due <= end && (next == null || e.due < next.due)) next = e;
				if (next == null) return;
				s_now = next.due;
				if (next.rate > 0) next.due += next.rate;
				else s_invokes.Remove(next);
				Call(next.target, next.method);
			}
		}
		#endregion

		#region Coroutine
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			s_routines.Add(r);
			Step(r);
			return new Coroutine();
		}

		static bool Ready(Routine r)
		{
			if (r.wait is WaitForSeconds w) return s_now >= r.since + w.m_seconds - 1e-9;
			if (r.wait is WWW www) return www.isDone;
			return r.frame < s_frame;
		}

		static void Step(Routine r)
		{
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { Report(e); more = false; }
			if (!more) { s_routines.Remove(r); return; }
			r.wait = r.body.Current;
			r.since = s_now;
			r.frame = s_frame;
		}
		#endregion

		#region Messages
		// 按名字调用脚本方法 (含私有), 像 Unity 的消息一样
		public static void Call(MonoBehaviour mb, string name, object arg = null, bool withArg = false)
		{
			Type type = mb.GetType();
			if (!s_methods.TryGetValue((type, name), out MethodInfo m))
			{
				for (Type t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				s_methods[(type, name)] = m;
			}
			if (m == null) return;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null
				: new[] { withArg && arg != null ? arg : ps[0].HasDefaultValue ? ps[0].DefaultValue : null };
			try { m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Report(e.InnerException); }
		}

		static void Report(Exception e) { Console.Error.WriteLine(e); }
		#endregion

		#region Destroy / Instantiate
		internal static void DestroyLater(Object obj, float delay)
		{
			if (!ReferenceEquals(obj, null)) s_destroys.Add(new KeyValuePair<Object, double>(obj, s_now + delay));
		}

		static void DestroyNow(Object obj)
		{
			if (obj.m_destroyed) return;
			if (obj is Component c && !(obj is Transform))
			{
				// Only OnDestroy runs when a component is destroyed; Unity first calls OnDisable
				// on an enabled behaviour of an active object.
				if (c is MonoBehaviour mb && mb.m_awoken) Call(mb, "OnDestroy");
				c.m_destroyed = true;
				c.gameObject.m_components.Remove(c);
				return;
			}
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			foreach (Transform child in go.transform.m_children.ToList()) DestroyNow(child.gameObject);
			foreach (Component comp in go.m_components)
			{
				// The same holds for a whole object: there is no OnDisable before OnDestroy,
				// unlike Unity.
				if (comp is MonoBehaviour mb && mb.m_awoken) Call(mb, "OnDestroy");
				comp.m_destroyed = true;
			}
			go.m_destroyed = true;
			go.transform.parent = null;
		}

		// 复制一个 GameObject 及其子物体与组件; 复制体内的引用指向复制体 (按 Unity 的序列化规则复制字段)
		internal static GameObject Clone(GameObject original, Vector3? position)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject copy = CloneTree(original, map, pairs);
			copy.transform.parent = null;
			if (position.HasValue) copy.transform.localPosition = position.Value;
			foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
			if (copy.activeInHierarchy)
				foreach (var p in pairs) if (p.Value is MonoBehaviour mb && mb.gameObject.activeInHierarchy) Wake(mb);
			return copy;
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			s_templateDepth++;
			GameObject dst = new GameObject(src.name);
			s_templateDepth--;
			dst.m_template = false;
			s_objects.Add(dst);
			dst.tag = src.tag;
			dst.SetActive(src.activeSelf);
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localScale = src.transform.localScale;
			dst.transform.localEulerAngles = src.transform.localEulerAngles;
			foreach (Component c in src.m_components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType());
				dst.Attach(n);
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform child in src.transform.m_children)
				CloneTree(child.gameObject, map, pairs).transform.parent = dst.transform;
			return dst;
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			if (src is Behaviour b) ((Behaviour)dst).enabled = b.enabled;
			for (Type t = src.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly)
						f.SetValue(dst, CopyValue(f.GetValue(src), map));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			// Delegate fields keep the original's delegate in the copy; Unity does not serialize
			// delegate fields.
			if (v == null || v is string || v.GetType().IsValueType || v is Delegate) return v;
			if (v is Object o) return map.TryGetValue(o, out Object n) ? n : o;
			if (v is Array a)
			{
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			// Only serializable classes without a namespace are copied deeply; Unity copies a
			// serializable class field whatever its namespace.
			if (v.GetType().IsSerializable && v.GetType().Namespace == null)
			{
				object copy = Activator.CreateInstance(v.GetType());
				CopyFields(v, copy, map);
				return copy;
			}
			// Any other reference, such as a Dictionary, stays shared between original and copy;
			// Unity does not serialize such fields, so its copy keeps what the field initializer
			// made.
			return v;
		}
		#endregion

		internal static void QuitAll()
		{
			if (Quit) return;
			Quit = true;
			foreach (MonoBehaviour mb in Behaviours()) Call(mb, "OnApplicationQuit");
		}
	}
}
