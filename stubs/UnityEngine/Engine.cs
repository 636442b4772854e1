// Stand-in for the Unity engine's player loop: the scene registry and level loading, Awake, Start,
// Update, Invoke timers, coroutines and SendMessage, all on the engine's own clock. It is not a
// Unity API; the start program drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waitFor;
		internal float resumeAt;
		internal bool done;
	}

	public static class Engine
	{
		sealed class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float time;
			public float repeat;
		}

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<MonoBehaviour> toAwake = new List<MonoBehaviour>();
		static readonly List<Invocation> invocations = new List<Invocation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		static string pendingLevel;
		static bool building;

		// Seconds of engine time per frame: a power of two, so that the clock counts exactly.
		public static float frameTime = 1f / 32;
		public static string loadedLevel { get; private set; }

		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
		}

		// Drops every object and timer and starts the clock again at zero.
		public static void Reset()
		{
			foreach (GameObject o in objects.ToArray())
				DestroyNow(o);
			objects.Clear();
			kept.Clear();
			toAwake.Clear();
			invocations.Clear();
			coroutines.Clear();
			pendingLevel = null;
			loadedLevel = null;
			Time.time = 0;
			Time.deltaTime = 0;
			Input.Reset();
			Application.Reset();
			PlayerPrefs.Load();
		}

		internal static void LoadLevel(string name)
		{
			if (!scenes.ContainsKey(name))
				throw new ArgumentException("No scene registered as " + name);
			pendingLevel = name;
		}

		public static void RunFor(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / frameTime));
			for (int i = 0; i < frames && !Application.isQuitting; i++)
				Frame();
		}

		public static void Frame()
		{
			if (pendingLevel != null)
				SwapLevel();
			Time.deltaTime = frameTime;
			Time.time += frameTime;
			Input.BeginFrame();
			foreach (MonoBehaviour b in Behaviours())
			{
				if (!b.started && Runs(b))
				{
					Awake(b);
					b.started = true;
					Call(b, "Start", null, false);
				}
			}
			foreach (MonoBehaviour b in Behaviours())
			{
				if (b.started && Runs(b))
					Call(b, "Update", null, false);
			}
			RunInvocations();
			RunCoroutines();
			Input.EndFrame();
		}

		static bool Runs(MonoBehaviour b)
		{
			return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject o in objects)
				foreach (Component c in o.components)
					if (c is MonoBehaviour b)
						list.Add(b);
			return list;
		}

		static void SwapLevel()
		{
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject o in objects.ToArray())
				if (!IsKept(o))
					DestroyNow(o);
			loadedLevel = level;
			building = true;
			try
			{
				scenes[level]();
			}
			finally
			{
				building = false;
			}
			foreach (MonoBehaviour b in toAwake.ToArray())
				if (b.gameObject.activeInHierarchy)
					Awake(b);
			toAwake.Clear();
		}

		static bool IsKept(GameObject o)
		{
			for (Transform t = o.transform; t != null; t = t.parent)
				if (kept.Contains(t.gameObject))
					return true;
			return false;
		}

		// Every object of the running scenes, in the order they were made.
		public static List<GameObject> Objects()
		{
			return new List<GameObject>(objects);
		}

		internal static void Register(GameObject o)
		{
			objects.Add(o);
		}

		internal static void Added(Component c)
		{
			if (!(c is MonoBehaviour b))
				return;
			if (building)
				toAwake.Add(b);
			else if (b.gameObject.activeInHierarchy)
				Awake(b);
		}

		static void Awake(MonoBehaviour b)
		{
			if (b.awoken)
				return;
			b.awoken = true;
			Call(b, "Awake", null, false);
		}

		internal static void KeepOnLoad(Object o)
		{
			if (o is GameObject g)
				kept.Add(g);
			else if (o is Component c)
				kept.Add(c.gameObject);
		}

		internal static Object FindObjectOfType(Type type)
		{
			foreach (GameObject o in objects)
				if (o.activeInHierarchy)
					foreach (Component c in o.components)
						if (type.IsInstanceOfType(c))
							return c;
			return null;
		}

		internal static void Destroy(Object o)
		{
			if (o is GameObject g)
				DestroyNow(g);
			else if (o is Component c && !c.destroyed)
			{
				c.gameObject.components.Remove(c);
				DestroyComponent(c);
			}
		}

		static void DestroyNow(GameObject o)
		{
			if (o.destroyed)
				return;
			foreach (Transform child in o.transform.children.ToArray())
				DestroyNow(child.gameObject);
			foreach (Component c in o.components.ToArray())
				DestroyComponent(c);
			o.destroyed = true;
			o.transform.parent = null;
			objects.Remove(o);
			kept.Remove(o);
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour b && b.awoken)
				Call(b, "OnDestroy", null, false);
			c.destroyed = true;
		}

		internal static void ScheduleInvoke(MonoBehaviour target, string method, float time, float repeat)
		{
			invocations.Add(new Invocation { target = target, method = method, time = Time.time + time, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			invocations.RemoveAll(i => i.target == target && (method == null || i.method == method));
		}

		static void RunInvocations()
		{
			foreach (Invocation i in invocations.ToArray())
			{
				if (!invocations.Contains(i))
					continue;
				if (i.target.destroyed)
				{
					invocations.Remove(i);
					continue;
				}
				if (i.time > Time.time)
					continue;
				if (i.repeat > 0)
					i.time += i.repeat;
				else
					invocations.Remove(i);
				Call(i.target, i.method, null, false);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			// Starts even when the owner's object is inactive, running the routine to its first
			// yield before the frame loop ends it; Unity refuses to start a coroutine on an
			// inactive object and logs an error.
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext())
				{
					Finish(c);
					return;
				}
			}
			catch (Exception e)
			{
				Log(c.owner, "coroutine", e);
				Finish(c);
				return;
			}
			c.waitFor = c.routine.Current;
			if (c.waitFor is WaitForSeconds w)
				c.resumeAt = Time.time + w.seconds;
			else if (c.waitFor is IEnumerator nested)
				c.waitFor = StartCoroutine(c.owner, nested);
		}

		static void Finish(Coroutine c)
		{
			c.done = true;
			coroutines.Remove(c);
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done)
					continue;
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
				{
					Finish(c);
					continue;
				}
				if (c.waitFor is WaitForSeconds && Time.time < c.resumeAt)
					continue;
				if (c.waitFor is Coroutine inner && !inner.done)
					continue;
				Step(c);
			}
		}

		// Calls the named method, public or not, on each script of an active object: with the
		// value where the method takes one, without it where it takes none.
		internal static void SendMessage(GameObject target, string method, object value, bool hasValue)
		{
			if (!target.activeInHierarchy)
				return;
			// A message that no script here takes is dropped without a word, while Unity's
			// SendMessage by default logs an error that the message has no receiver.
			foreach (Component c in target.components.ToArray())
				if (c is MonoBehaviour b && !b.destroyed)
					Call(b, method, value, hasValue);
		}

		static MethodInfo[] Find(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo[] found))
				return found;
			found = new MethodInfo[0];
			for (Type t = type; t != null && found.Length == 0; t = t.BaseType)
				found = Array.FindAll(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), m => m.Name == name);
			methods[(type, name)] = found;
			return found;
		}

		static void Call(MonoBehaviour target, string name, object value, bool hasValue)
		{
			MethodInfo chosen = null;
			object[] args = null;
			foreach (MethodInfo m in Find(target.GetType(), name))
			{
				ParameterInfo[] p = m.GetParameters();
				if (hasValue && p.Length == 1 && (value == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(value)))
				{
					chosen = m;
					args = new[] { value };
					break;
				}
				if (p.Length == 0 && chosen == null)
				{
					chosen = m;
					args = new object[0];
				}
			}
			if (chosen == null)
				return;
			try
			{
				object result = chosen.Invoke(target, args);
				if (result is IEnumerator routine)
					StartCoroutine(target, routine);
			}
			catch (TargetInvocationException e)
			{
				Log(target, name, e.InnerException);
			}
		}

		static void Log(MonoBehaviour target, string method, Exception e)
		{
			Debug.Log("Exception in " + target.GetType().Name + "." + method + ": " + e.GetType().Name + ": " + e.Message);
		}
	}
}
