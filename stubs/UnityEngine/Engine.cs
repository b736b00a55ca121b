// Stand-in for the Unity player loop. Not part of Unity's API: the host (the example, the tests)
// registers levels, loads one, runs frames, holds keys, moves the mouse and keeps prefabs out of the
// scene through this class alone. Messages are found by name on the most-derived type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<string, Action>> levels = new List<KeyValuePair<string, Action>>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
		static HashSet<string> contacts = new HashSet<string>();
		static bool loading, inEndOfFrame;
		static int frameCount;
		internal static object pendingLevel;

		public static string LoadedLevel { get; private set; }

		// ------------
		// Host entry points
		// ------------

		public static void RegisterLevel(string name, Action build) { levels.Add(new KeyValuePair<string, Action>(name, build)); }

		/// <summary>Loads a level by name or build index at once, as the player does at start-up.</summary>
		public static void LoadLevel(object level) { DoLoadLevel(level); }

		public static void SetKey(KeyCode key, bool down)
		{
			if (down && Input.held.Add(key)) Input.wentDown.Add(key);
			if (!down) Input.held.Remove(key);
		}

		public static void MoveMouse(float x, float y) { Input.nextMouseX = x; Input.nextMouseY = y; }

		/// <summary>Takes a prefab and its children out of the scene: never found, woken or updated.</summary>
		public static void KeepOutOfScene(GameObject prefab)
		{
			foreach (var go in Subtree(prefab)) objects.Remove(go);
		}

		/// <summary>Forgets every object, level and timer, as a fresh start of the player.</summary>
		public static void Reset()
		{
			foreach (var go in objects.ToList()) DestroyNow(go);
			objects.Clear();
			levels.Clear();
			coroutines.Clear();
			doomed.Clear();
			contacts.Clear();
			Input.held.Clear();
			Input.wentDown.Clear();
			Input.BeginFrame();
			pendingLevel = null;
			LoadedLevel = null;
			frameCount = 0;
			Time.time = 0;
			Time.deltaTime = 0;
			Time.timeScale = 1;
			AudioListener.pause = false;
			Camera.current = null;
			PlayerPrefs.Reload();
		}

		public static void Frame()
		{
			// Frames here take no real time; while a download runs in the background each takes a moment.
			if (WWW.AnyDownloading) Thread.Sleep(1);
			frameCount++;
			Input.BeginFrame();
			// Every frame advances time by exactly timeScale / 60, unlike Unity, where deltaTime
			// is the measured, scaled length of the last frame.
			Time.deltaTime = Time.timeScale / 60f;
			Time.time += Time.deltaTime;

			for (bool any = true; any;)
			{
				any = false;
				foreach (var mb in Behaviours())
				{
					if (mb.started || !mb.awoken || !Runs(mb)) continue;
					mb.started = any = true;
					Call(mb, "Start");
				}
			}

			StepPhysics(Time.deltaTime);
			// This loop sends Update and LateUpdate but never FixedUpdate, which Unity calls on
			// its fixed timestep around physics.
			Broadcast("Update");
			RunCoroutines();
			Broadcast("LateUpdate");
			foreach (var camera in SceneComponents().OfType<Camera>().Where(c => c.enabled).ToList())
			{
				Camera.current = camera;
				foreach (var mb in Behaviours().Where(b => b.started && b.GetComponent<Renderer>()))
					if (Runs(mb)) Call(mb, "OnWillRenderObject");
				Camera.current = null;
			}
			inEndOfFrame = true;
			RunCoroutines();
			inEndOfFrame = false;

			foreach (var entry in doomed.Where(d => d.Value <= Time.time).ToList())
			{
				doomed.Remove(entry);
				DestroyNow(entry.Key);
			}
			if (pendingLevel != null)
			{
				var level = pendingLevel;
				pendingLevel = null;
				DoLoadLevel(level);
			}
		}

		// ------------
		// Scene
		// ------------

		internal static int LevelIndex(string name) { return levels.FindIndex(l => l.Key == name); }

		static void DoLoadLevel(object level)
		{
			int index = level is int ? (int)level : LevelIndex((string)level);
			if (index < 0 || index >= levels.Count)
			{
				Debug.LogError("Level '" + level + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (var go in objects.Where(g => g.transform.parent is null && !g.dontDestroy).ToList()) DestroyNow(go);
			int first = objects.Count;
			LoadedLevel = levels[index].Key;
			loading = true;
			try { levels[index].Value(); }
			finally { loading = false; }
			foreach (var go in objects.Skip(first).ToList())
			{
				if (!go.activeInHierarchy) continue;
				foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
					if (!mb.awoken) Wake(mb);
			}
		}

		internal static IEnumerable<GameObject> Subtree(GameObject root)
		{
			yield return root;
			foreach (var child in root.transform.children.ToList())
				foreach (var go in Subtree(child.gameObject)) yield return go;
		}

		internal static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed && g.activeInHierarchy); }

		internal static IEnumerable<Component> SceneComponents()
		{
			return Live().SelectMany(g => g.components).Where(c => !c.destroyed);
		}

		static List<MonoBehaviour> Behaviours() { return SceneComponents().OfType<MonoBehaviour>().ToList(); }

		static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.go.activeInHierarchy; }

		internal static Component AddComponent(GameObject go, Type type)
		{
			var c = go.Attach((Component)Activator.CreateInstance(type, true));
			var mb = c as MonoBehaviour;
			if (mb != null && !loading && go.activeInHierarchy) Wake(mb);
			return c;
		}

		/// <summary>Awake once, then OnEnable if the behaviour is enabled.</summary>
		static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake");
			}
			if (mb.enabled && !mb.destroyed) Call(mb, "OnEnable");
		}

		/// <summary>Wakes what becomes active; what becomes inactive loses its coroutines.</summary>
		internal static void SetActive(GameObject go, bool value)
		{
			if (go.active == value) return;
			var before = Subtree(go).Where(g => g.activeInHierarchy).ToList();
			go.active = value;
			if (loading) return;
			foreach (var mb in Subtree(go).Where(g => g.activeInHierarchy).Except(before).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
				Wake(mb);
			StopDeadCoroutines();
		}

		internal static void EnabledChanged(Behaviour b)
		{
			var mb = b as MonoBehaviour;
			if (mb != null && mb.enabled && !loading && mb.go.activeInHierarchy) Wake(mb);
		}

		internal static void Destroy(Object obj, float t)
		{
			if (!obj) return;
			if (t <= 0)
			{
				obj.pendingDestroy = true;
				var go = obj as GameObject;
				if (go != null)
					foreach (var g in Subtree(go))
					{
						g.pendingDestroy = true;
						foreach (var c in g.components) c.pendingDestroy = true;
					}
			}
			doomed.Add(new KeyValuePair<Object, float>(obj, t <= 0 ? float.MinValue : Time.time + t));
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			var go = obj as GameObject;
			var component = obj as Component;
			if (go != null)
			{
				if (go.transform.parent) go.transform.parent.children.Remove(go.transform);
				foreach (var g in Subtree(go).ToList())
				{
					foreach (var c in g.components) c.destroyed = true;
					g.destroyed = true;
					objects.Remove(g);
				}
			}
			else if (component == null) obj.destroyed = true;
			else if (!(component is Transform))
			{
				component.destroyed = true;
				component.go.components.Remove(component);
			}
		}

		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			var clone = CloneTree(source, null, map);
			foreach (var pair in map.Where(p => p.Key is Component).ToList()) CopyFields(pair.Key, pair.Value, map);
			clone.name = source.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			if (!loading)
				foreach (var go in Subtree(clone).Where(g => g.activeInHierarchy).ToList())
					foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) Wake(mb);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name) { tag = source.tag, active = source.active };
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.parent = parent;
			foreach (var c in source.components.Skip(1).Where(c => !c.destroyed))
				map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
			foreach (var child in source.transform.children) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		/// <summary>Copies what Unity serializes: fields not marked NonSerialized, delegates left out;
		/// references into the original point at the clone's counterparts.</summary>
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (var type = from.GetType(); type != typeof(Object); type = type.BaseType)
				foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Private fields are copied too, and lists and other reference fields end up
					// shared with the original. Unity copies only public or [SerializeField]
					// fields and gives the clone its own copy of serialized lists.
					if ((field.Attributes & FieldAttributes.NotSerialized) != 0 || field.IsInitOnly || typeof(Delegate).IsAssignableFrom(field.FieldType)) continue;
					field.SetValue(to, Remap(field.GetValue(from), map));
				}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object mapped;
			var obj = value as Object;
			if (!(obj is null) && map.TryGetValue(obj, out mapped)) return mapped;
			var array = value as Object[];
			if (array == null) return value;
			var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
			for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array[i], map), i);
			return copy;
		}

		// ------------
		// Messages
		// ------------

		static MethodInfo FindMessage(Type type, string name)
		{
			MethodInfo found;
			string key = type.FullName + ":" + name;
			if (messages.TryGetValue(key, out found)) return found;
			for (var t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name);
			return messages[key] = found;
		}

		/// <summary>Calls a message if the behaviour declares it; an exception is printed and play goes on.</summary>
		internal static void Call(MonoBehaviour mb, string name, object argument = null)
		{
			var method = FindMessage(mb.GetType(), name);
			if (method == null) return;
			try
			{
				var result = method.Invoke(mb, method.GetParameters().Length == 0 ? null : new[] { argument });
				var routine = result as IEnumerator;
				if (routine != null) StartCoroutine(mb, routine);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
		}

		static void Report(Exception e)
		{
			var frame = (e.StackTrace ?? "").Split('\n').FirstOrDefault(l => l.Trim().Length > 0);
			Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + (frame == null ? "" : Environment.NewLine + frame));
		}

		static void Broadcast(string message)
		{
			foreach (var mb in Behaviours())
				if (mb.started && Runs(mb)) Call(mb, message);
		}

		static void SendToObject(GameObject go, string message, object argument)
		{
			if (go.destroyed) return;
			foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) Call(mb, message, argument);
		}

		// ------------
		// Coroutines
		// ------------

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			c.www = null;
			c.endOfFrame = false;
			c.wakeTime = 0;
			c.wakeFrame = frameCount + 1;
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Report(e); more = false; }
			if (!more)
			{
				c.done = true;
				coroutines.Remove(c);
				foreach (var waiter in c.waiters.ToList())
					if (Alive(waiter)) Step(waiter);
				return;
			}
			var current = c.routine.Current;
			var child = current as Coroutine;
			if (current is WaitForSeconds) c.wakeTime = Time.time + ((WaitForSeconds)current).seconds;
			else if (current is WaitForEndOfFrame)
			{
				c.endOfFrame = true;
				c.wakeFrame = inEndOfFrame ? frameCount + 1 : frameCount;
			}
			else if (current is WWW) c.www = (WWW)current;
			else if (child != null && !child.done)
			{
				c.wakeFrame = int.MaxValue;
				child.waiters.Add(c);
			}
		}

		static bool Alive(Coroutine c)
		{
			return !c.done && c.owner && !c.owner.pendingDestroy && c.owner.go.activeInHierarchy;
		}

		static void StopDeadCoroutines()
		{
			foreach (var c in coroutines.Where(c => !Alive(c)).ToList())
			{
				c.done = true;
				coroutines.Remove(c);
			}
		}

		static void RunCoroutines()
		{
			StopDeadCoroutines();
			foreach (var c in coroutines.ToList())
				if (Alive(c) && c.endOfFrame == inEndOfFrame && frameCount >= c.wakeFrame && Time.time >= c.wakeTime
					&& (c.www == null || c.www.isDone)) Step(c);
		}

		// ------------
		// Physics
		// ------------

		internal static IEnumerable<Collider> LiveColliders()
		{
			return SceneComponents().OfType<Collider>().Where(Solid);
		}

		static bool Solid(Collider c)
		{
			var body = c.attachedRigidbody;
			return !c.destroyed && c.enabled && c.go.activeInHierarchy && (!body || body.detectCollisions);
		}

		static void StepPhysics(float dt)
		{
			foreach (var body in SceneComponents().OfType<Rigidbody>().Where(b => !b.isKinematic).ToList())
			{
				// Bodies here only drift by their velocity. Unity would also apply gravity to a
				// body that uses it and push overlapping solid bodies apart.
				body.transform.position = body.transform.position + body.velocity * dt;
				body.angularVelocity = body.angularVelocity * Math.Max(0, 1 - body.angularDrag * dt);
				Vector3 spin = body.angularVelocity * (dt * 180 / (float)Math.PI);
				if (!body.freezeRotation) body.transform.rotation = Quaternion.Euler(spin.x, spin.y, spin.z) * body.transform.rotation;
			}
			foreach (var agent in SceneComponents().OfType<NavMeshAgent>().Where(a => a.enabled).ToList()) agent.Walk(dt);

			var touching = new HashSet<string>();
			var colliders = LiveColliders().ToList();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					Rigidbody bodyA = a.attachedRigidbody, bodyB = b.attachedRigidbody;
					if ((!bodyA && !bodyB) || (bodyA && bodyA == bodyB)) continue;
					if (!Solid(a) || !Solid(b)) continue;
					// Every collider counts as a sphere of its Radius around its object's
					// position, and only the first frame of a contact sends a message. Unity tests
					// the real shapes and also sends the Stay and Exit messages for triggers and
					// collisions, which never come from here.
					if (Vector3.Distance(a.transform.position, b.transform.position) >= a.Radius + b.Radius) continue;
					string pair = a.id + "-" + b.id;
					touching.Add(pair);
					if (contacts.Contains(pair)) continue;
					if (a.isTrigger || b.isTrigger)
					{
						SendToObject(a.gameObject, "OnTriggerEnter", b);
						SendToObject(b.gameObject, "OnTriggerEnter", a);
					}
					else
					{
						Vector3 relative = (bodyA ? bodyA.velocity : Vector3.zero) - (bodyB ? bodyB.velocity : Vector3.zero);
						SendToObject(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject, collider = b, relativeVelocity = relative });
						SendToObject(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject, collider = a, relativeVelocity = -relative });
					}
				}
			contacts = touching;
		}
	}
}
