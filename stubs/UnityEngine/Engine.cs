// Stand-in for the engine (UnityEngine): the frame loop, messages, invokes, coroutines, destruction and scene loading, driven by the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static Action<string> SceneLoader;
		public static bool QuitRequested;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> destroys = new List<Object>();
		static readonly List<Behaviour> pendingAwake = new List<Behaviour>();
		static string pendingLoad;
		static bool inStep, loading;
		const double Eps = 1e-4;

		class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public double due;
			public float rate;
			public bool repeat;
		}

		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.m_Destroyed = true;
				foreach (Component c in go.m_Components) c.m_Destroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			invokes.Clear();
			foreach (Coroutine co in coroutines) co.done = true;
			coroutines.Clear();
			destroys.Clear();
			pendingAwake.Clear();
			Collisions.Reset();
			pendingLoad = null;
			inStep = loading = false;
			Time.now = Time.realNow = 0;
			Time.deltaTime = 0f;
			Time.frameCount = 0;
			Time.timeScale = 1f;
			Application.loadedLevelName = "";
			Application.ResetPaths();
			Input.mousePosition = Vector3.zero;
			Screen.width = 1280;
			Screen.height = 720;
			QuitRequested = false;
			Random.Init();
		}

		public static void Step(float dt)
		{
			inStep = true;
			try
			{
				Time.deltaTime = dt * Time.timeScale;
				Time.now += Time.deltaTime;
				Time.realNow += dt;
				Time.frameCount++;
				Behaviour[] snap = behaviours.ToArray();
				foreach (Behaviour b in snap)
				{
					if (b.m_Started || !Live(b)) continue;
					b.m_Started = true;
					if (b is MonoBehaviour) Send(b, Handlers(b).start, null);
				}
				// FixedUpdate runs exactly once per Step here, with the frame's deltaTime, unlike
				// Unity, which runs it zero or more times on a fixed timestep.
				Run(snap, 0);
				Collisions.Step();
				Run(snap, 1);
				RunInvokes();
				RunCoroutines(false);
				foreach (Behaviour b in snap)
				{
					Animation a = b as Animation;
					if ((object)a != null && Live(a)) a.Advance(Time.deltaTime);
				}
				Run(snap, 2);
				RunCoroutines(true);
				RunDestroys();
			}
			finally
			{
				inStep = false;
			}
			if (pendingLoad != null)
			{
				string name = pendingLoad;
				pendingLoad = null;
				Load(name);
			}
		}

		static bool Live(Behaviour b)
		{
			return !b.m_Destroyed && b.m_Awoken && b.m_Enabled && b.m_GameObject.activeInHierarchy;
		}

		// 0 FixedUpdate, 1 Update, 2 LateUpdate
		static void Run(Behaviour[] snap, int which)
		{
			foreach (Behaviour b in snap)
			{
				if (!(b is MonoBehaviour)) continue;
				TypeHandlers th = Handlers(b);
				Handler h = which == 0 ? th.fixedUpdate : which == 1 ? th.update : th.lateUpdate;
				if (h != null && b.m_Started && Live(b)) Send(b, h, null);
			}
		}

		// ---- scene loading

		internal static void RequestLoad(string name)
		{
			if (inStep || loading) pendingLoad = name;
			else Load(name);
		}

		static void Load(string name)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.m_Destroyed && (object)go.transform.m_Parent == null && !go.m_Keep) DestroyGameObject(go);
			Application.loadedLevelName = name;
			loading = true;
			try
			{
				if (SceneLoader != null) SceneLoader(name);
			}
			finally
			{
				loading = false;
			}
			Behaviour[] list = pendingAwake.ToArray();
			pendingAwake.Clear();
			Array.Sort(list, delegate(Behaviour x, Behaviour y) { return x.m_InstanceID.CompareTo(y.m_InstanceID); });
			foreach (Behaviour b in list)
			{
				b.m_Queued = false;
				if (!b.m_Destroyed && b.m_GameObject.activeInHierarchy) Activate(b);
			}
			RunDestroys();
		}

		// ---- activation

		internal static void Activate(Component c)
		{
			Behaviour b = c as Behaviour;
			if ((object)b == null || b.m_Destroyed) return;
			if (!b.m_Awoken)
			{
				if (loading)
				{
					if (!b.m_Queued) { b.m_Queued = true; pendingAwake.Add(b); }
					return;
				}
				b.m_Awoken = true;
				Send(b, Handlers(b).awake, null);
				if (b.m_Destroyed || !b.m_GameObject.activeInHierarchy) return;
			}
			if (b.m_Enabled && !b.m_EnableSent)
			{
				b.m_EnableSent = true;
				Send(b, Handlers(b).onEnable, null);
			}
		}

		/// <summary>
		/// Deactivation sends no OnDisable in this stub, unlike Unity; it only clears the flag, so
		/// a later activation sends OnEnable again, and stops the behaviour's coroutines as Unity
		/// does.
		/// </summary>
		static void Deactivate(Component c)
		{
			Behaviour b = c as Behaviour;
			if ((object)b == null) return;
			b.m_EnableSent = false;
			MonoBehaviour mb = b as MonoBehaviour;
			if ((object)mb != null) StopCoroutines(mb);
		}

		// The object's subtree became active or inactive in the hierarchy.
		internal static void SetTreeActive(GameObject go, bool active)
		{
			List<Component> list = new List<Component>();
			CollectActive(go, list);
			foreach (Component c in list)
			{
				if (c.m_Destroyed || c.m_GameObject.activeInHierarchy != active) continue;
				if (active) Activate(c);
				else Deactivate(c);
			}
		}

		static void CollectActive(GameObject go, List<Component> list)
		{
			list.AddRange(go.m_Components);
			foreach (Transform t in go.transform.m_Children)
				if (t.gameObject.m_ActiveSelf) CollectActive(t.gameObject, list);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!b.m_Awoken || b.m_Destroyed || !b.m_GameObject.activeInHierarchy) return;
			if (b.m_Enabled && !b.m_EnableSent)
			{
				b.m_EnableSent = true;
				Send(b, Handlers(b).onEnable, null);
			}
			else if (!b.m_Enabled) b.m_EnableSent = false;
		}

		// ---- destruction

		internal static void DestroyLater(Object obj)
		{
			if (obj == null) return;
			destroys.Add(obj);
		}

		static void RunDestroys()
		{
			while (destroys.Count > 0)
			{
				Object obj = destroys[0];
				destroys.RemoveAt(0);
				DestroyNow(obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if ((object)go != null) DestroyGameObject(go);
			else if ((object)c != null) DestroyComponent(c);
			else obj.m_Destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			// Destroying a Transform is ignored without a message here, whereas Unity refuses it
			// with a logged error.
			if (c is Transform) return;
			Behaviour b = c as Behaviour;
			if ((object)b != null)
			{
				b.m_EnableSent = false;
				if (b.m_Awoken && !b.m_Destroyed) Send(b, Handlers(b).onDestroy, null);
			}
			if (c.m_Destroyed) return;
			c.m_Destroyed = true;
			c.m_GameObject.m_Components.Remove(c);
			Purge();
		}

		static void DestroyGameObject(GameObject go)
		{
			if (go.m_Destroyed || go.m_Dying) return;
			List<GameObject> tree = new List<GameObject>();
			CollectTree(go, tree);
			foreach (GameObject g in tree) g.m_Dying = true;
			// Unity sends OnDisable to enabled behaviours before OnDestroy; this stub only clears
			// the flag first.
			foreach (GameObject g in tree)
				foreach (Component c in g.m_Components.ToArray())
				{
					Behaviour b = c as Behaviour;
					if ((object)b != null) b.m_EnableSent = false;
				}
			foreach (GameObject g in tree)
				foreach (Component c in g.m_Components.ToArray())
				{
					Behaviour b = c as Behaviour;
					if ((object)b != null && b.m_Awoken) Send(b, Handlers(b).onDestroy, null);
				}
			Transform p = go.transform.m_Parent;
			if ((object)p != null) p.m_Children.Remove(go.transform);
			go.transform.m_Parent = null;
			foreach (GameObject g in tree)
			{
				g.m_Destroyed = true;
				foreach (Component c in g.m_Components) c.m_Destroyed = true;
			}
			Purge();
		}

		static void CollectTree(GameObject go, List<GameObject> tree)
		{
			tree.Add(go);
			foreach (Transform t in go.transform.m_Children) CollectTree(t.gameObject, tree);
		}

		static void Purge()
		{
			objects.RemoveAll(delegate(GameObject g) { return g.m_Destroyed; });
			behaviours.RemoveAll(delegate(Behaviour b) { return b.m_Destroyed; });
			invokes.RemoveAll(delegate(Invocation i) { return i.target.m_Destroyed; });
			foreach (Coroutine co in coroutines)
				if (co.owner.m_Destroyed) co.done = true;
			coroutines.RemoveAll(delegate(Coroutine co) { return co.done; });
		}

		// ---- invokes

		internal static void AddInvoke(MonoBehaviour target, string method, float time, float rate, bool repeat)
		{
			Invocation i = new Invocation();
			i.target = target;
			i.method = method;
			i.due = Time.now + Math.Max(time, 0f);
			i.rate = rate;
			i.repeat = repeat && rate > 0f;
			invokes.Add(i);
		}

		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			invokes.RemoveAll(delegate(Invocation i) { return i.target == target && i.method == method; });
		}

		static void RunInvokes()
		{
			while (true)
			{
				Invocation next = null;
				foreach (Invocation i in invokes)
					if (i.due <= Time.now + Eps && !i.target.m_Destroyed && (next == null || i.due < next.due)) next = i;
				if (next == null) return;
				if (next.repeat) next.due += next.rate;
				else invokes.Remove(next);
				Handler h = FindHandler(next.target.GetType(), next.method, false);
				if (h == null) Debug.LogError("Trying to Invoke method: " + next.target.GetType().Name + "." + next.method + " couldn't be called.");
				else Call(next.target, h, null);
			}
		}

		// ---- coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.routine = routine;
			coroutines.Add(co);
			Resume(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in coroutines)
				if (co.owner == owner) co.done = true;
			coroutines.RemoveAll(delegate(Coroutine co) { return co.done; });
		}

		static void Resume(Coroutine co)
		{
			bool more;
			try
			{
				more = co.routine.MoveNext();
			}
			catch (Exception e)
			{
				Report(e);
				more = false;
			}
			if (co.done) return;
			if (!more)
			{
				co.done = true;
				coroutines.Remove(co);
				return;
			}
			co.frame = Time.frameCount;
			// Any yielded value other than WaitForEndOfFrame, a Coroutine included, resumes the
			// routine on the next frame here, unlike Unity, which waits for a yielded coroutine to
			// finish.
			co.endOfFrame = co.routine.Current is WaitForEndOfFrame;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				bool due = endOfFrame ? co.endOfFrame : !co.endOfFrame && Time.frameCount > co.frame;
				if (due) Resume(co);
			}
		}

		// ---- messages

		internal class Handler
		{
			public MethodInfo method;
			public int parameterCount;
		}

		internal class TypeHandlers
		{
			public Handler awake, onEnable, start, fixedUpdate, update, lateUpdate, onDestroy;
			public readonly Dictionary<string, Handler> byName = new Dictionary<string, Handler>();
		}

		static readonly Dictionary<Type, TypeHandlers> handlers = new Dictionary<Type, TypeHandlers>();

		static TypeHandlers Handlers(Behaviour b)
		{
			if (b.m_Handlers == null) b.m_Handlers = Handlers(b.GetType());
			return b.m_Handlers;
		}

		static TypeHandlers Handlers(Type t)
		{
			TypeHandlers h;
			if (handlers.TryGetValue(t, out h)) return h;
			h = new TypeHandlers();
			handlers[t] = h;
			if (typeof(MonoBehaviour).IsAssignableFrom(t))
			{
				h.awake = Lookup(t, "Awake", false);
				h.onEnable = Lookup(t, "OnEnable", false);
				h.start = Lookup(t, "Start", false);
				h.fixedUpdate = Lookup(t, "FixedUpdate", false);
				h.update = Lookup(t, "Update", false);
				h.lateUpdate = Lookup(t, "LateUpdate", false);
				h.onDestroy = Lookup(t, "OnDestroy", false);
			}
			return h;
		}

		// A method of that name on the type or its bases, private ones too; one taking the argument when there is one.
		internal static Handler FindHandler(Type t, string name, bool hasArg)
		{
			TypeHandlers th = Handlers(t);
			string key = hasArg ? name + "/1" : name;
			Handler h;
			if (th.byName.TryGetValue(key, out h)) return h;
			h = Lookup(t, name, hasArg);
			th.byName[key] = h;
			return h;
		}

		static Handler Lookup(Type t, string name, bool hasArg)
		{
			MethodInfo fallback = null;
			for (Type k = t; k != null && k != typeof(MonoBehaviour) && k != typeof(Object); k = k.BaseType)
				foreach (MethodInfo m in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n == (hasArg ? 1 : 0)) return Wrap(m);
					if (n <= 1 && fallback == null) fallback = m;
				}
			return fallback == null ? null : Wrap(fallback);
		}

		static Handler Wrap(MethodInfo m)
		{
			Handler h = new Handler();
			h.method = m;
			h.parameterCount = m.GetParameters().Length;
			return h;
		}

		internal static object Call(Behaviour target, Handler h, object arg)
		{
			try
			{
				return h.method.Invoke(target, h.parameterCount == 0 ? null : new object[] { arg });
			}
			catch (Exception e)
			{
				Report(e);
				return null;
			}
		}

		static void Send(Behaviour target, Handler h, object arg)
		{
			if (h != null) Call(target, h, arg);
		}

		internal static object CallByName(MonoBehaviour target, string name)
		{
			Handler h = FindHandler(target.GetType(), name, false);
			return h == null ? null : Call(target, h, null);
		}

		internal static void SendMessage(GameObject go, string name, bool hasArg, object arg, SendMessageOptions options)
		{
			if (go.m_Destroyed || !go.activeInHierarchy) return;
			bool found = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb == null || mb.m_Destroyed) continue;
				Handler h = FindHandler(mb.GetType(), name, hasArg);
				if (h == null) continue;
				found = true;
				Send(mb, h, arg);
			}
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		static void Report(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			// Exceptions go to standard output with only their type, message and first stack line;
			// Unity logs them as errors with the full stack trace.
			Console.Out.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message);
			string st = e.StackTrace;
			if (!string.IsNullOrEmpty(st)) Console.Out.WriteLine(st.Split('\n')[0].Trim());
		}
	}
}
