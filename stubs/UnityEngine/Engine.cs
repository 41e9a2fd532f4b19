// Stand-in for the Unity engine's player loop and scene loading, and the small host API that the example and the
// tests drive it with (the part the Unity player and the phone play): scenes registered in build order and built in
// code, fixed frames, taps, input buttons and messages by object name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static readonly List<Component> pending = new List<Component>();
		internal static readonly List<Action> nextFrame = new List<Action>();
		internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static readonly HashSet<string> buttonsUp = new HashSet<string>();
		internal static HashSet<string> buttonsNext = new HashSet<string>();
		private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static bool building;
		internal static int frame;
		internal static int activeScene = -1;
		internal static int pendingScene = -1;

		internal static void Error(Exception e)
		{
			Host.errors.Add(e);
			Console.Error.WriteLine(e);
		}

		internal static void Call(MonoBehaviour b, string name, object arg = null)
		{
			string key = b.GetType().FullName + "." + name + (arg == null ? "" : "/1");
			if (!methods.TryGetValue(key, out MethodInfo m)) {
				for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType) {
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == (arg == null ? 0 : 1));
				}
				methods[key] = m;
			}
			if (m == null) return;
			try {
				m.Invoke(b, arg == null ? null : new[] { arg });
			} catch (TargetInvocationException e) {
				Error(e.InnerException);
			}
		}

		internal static void Added(Component c)
		{
			if (building) pending.Add(c);
			else if (c is MonoBehaviour b && !c.gameObject.prefab && c.gameObject.activeInHierarchy) Wake(b);
		}

		private static void Wake(MonoBehaviour b)
		{
			if (!b.awoken) {
				b.awoken = true;
				Call(b, "Awake");
			}
			if (b && b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			if (building || go.prefab) return;
			foreach (MonoBehaviour b in Tree(go).Where(g => g.activeSelf).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList()) {
				if (nowActive) Wake(b);
				else if (b.awoken && b.enabled) Call(b, "OnDisable");
			}
		}

		private static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform.children.ToList()) {
				if (child.gameObject.activeSelf) foreach (GameObject g in Tree(child.gameObject)) yield return g;
			}
		}

		private static IEnumerable<GameObject> All(GameObject go)
		{
			return new[] { go }.Concat(go.transform.children.ToList().SelectMany(c => All(c.gameObject)));
		}

		internal static void MarkPrefab(GameObject go) { foreach (GameObject g in All(go)) g.prefab = true; }

		internal static GameObject Clone(GameObject original, out Dictionary<Object, Object> map)
		{
			map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(original, null, map);
			foreach (Component c in map.Values.OfType<Component>()) Remap(c, map);
			List<Component> added = All(copy).SelectMany(g => g.components).ToList();
			if (building) pending.AddRange(added);
			else foreach (MonoBehaviour b in added.OfType<MonoBehaviour>()) if (b.gameObject.activeInHierarchy) Wake(b);
			return copy;
		}

		private static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = src.transform is RectTransform ? new GameObject(src.name, typeof(RectTransform)) : new GameObject(src.name);
			go.tag = src.tag;
			go.layer = src.layer;
			go.active = src.active;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localScale = src.transform.localScale;
			go.transform.localEulerAngles = src.transform.localEulerAngles;
			if (src.transform is RectTransform rt) {
				((RectTransform)go.transform).sizeDelta = rt.sizeDelta;
				((RectTransform)go.transform).anchoredPosition = rt.anchoredPosition;
			}
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = src.transform.localPosition;
			foreach (Component c in src.components.Where(c => !(c is Transform))) {
				Component clone = c.CloneComponent();
				if (clone is MonoBehaviour b) b.awoken = b.started = false;
				go.Attach(clone);
				map[c] = clone;
			}
			foreach (Transform child in src.transform.children.ToList()) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		private static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue(c);
					if (value is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
					else if (value is Events.UnityEvent e) f.SetValue(c, e.Remapped(map));
					else if (value is Object[] array && array.Any(x => x != null && map.ContainsKey(x))) {
						var copy = (Object[])array.Clone();
						for (int i = 0; i < copy.Length; i++) if (copy[i] != null && map.TryGetValue(copy[i], out Object m)) copy[i] = m;
						f.SetValue(c, copy);
					}
				}
			}
		}

		internal static void QueueDestroy(Object o, float time)
		{
			if (o) destroyQueue.Add(new KeyValuePair<Object, float>(o, time));
		}

		internal static void DestroyNow(Object o)
		{
			if (!o) return;
			if (o is GameObject go) {
				List<GameObject> tree = All(go).ToList();
				foreach (GameObject g in tree) {
					foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) Destroyed(b);
				}
				foreach (GameObject g in tree) {
					g.destroyed = true;
					foreach (Component c in g.components) c.destroyed = true;
					objects.Remove(g);
				}
				go.transform.SetParent(null, false);
			} else if (o is Component c) {
				if (c is MonoBehaviour b) Destroyed(b);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			} else {
				o.destroyed = true;
			}
		}

		private static void Destroyed(MonoBehaviour b)
		{
			if (!b.awoken) return;
			if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnDisable");
			Call(b, "OnDestroy");
		}

		internal static void Build(int index)
		{
			// Every root object goes, with nothing like Unity's DontDestroyOnLoad keeping some
			// across a load.
			foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(go);
			objects.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			Physics2D.contacts.Clear();
			activeScene = index;
			Debug.Log("Scene loaded: " + scenes[index].Key);
			building = true;
			try {
				scenes[index].Value();
			} finally {
				building = false;
			}
			List<Component> wake = pending.ToList();
			pending.Clear();
			foreach (MonoBehaviour b in wake.OfType<MonoBehaviour>()) {
				if (b && !b.gameObject.prefab && b.gameObject.activeInHierarchy) Wake(b);
			}
		}

		private static List<MonoBehaviour> Running()
		{
			return objects.Where(g => !g.prefab && g.activeInHierarchy).ToList()
				.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.awoken && b.enabled).ToList();
		}

		private static void Each(string method)
		{
			foreach (MonoBehaviour b in Running()) if (b && b.enabled && b.gameObject.activeInHierarchy) Call(b, method);
		}

		internal static void Step()
		{
			frame++;
			buttonsUp.Clear();
			buttonsUp.UnionWith(buttonsNext);
			buttonsNext = new HashSet<string>();
			Time.deltaTime = Time.step * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (Action a in nextFrame.ToList()) { nextFrame.Remove(a); a(); }
			foreach (MonoBehaviour b in Running()) {
				if (!b.started && b && b.enabled && b.gameObject.activeInHierarchy) { b.started = true; Call(b, "Start"); }
			}
			// FixedUpdate and physics run exactly once per frame, on the scaled frame time; Unity
			// runs them on its own fixed step, zero or more times a frame.
			if (Time.timeScale > 0) {
				Each("FixedUpdate");
				Physics2D.Step(Time.deltaTime);
			}
			Each("Update");
			foreach (Coroutine c in coroutines.ToList()) {
				if (c.done || !c.owner || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); continue; }
				if (frame >= c.resumeFrame && Time.time >= c.resumeTime - 1e-4f) c.Step();
			}
			Each("LateUpdate");
			foreach (var entry in destroyQueue.ToList()) {
				if (entry.Value <= Time.time + 1e-4f) { destroyQueue.Remove(entry); DestroyNow(entry.Key); }
			}
			if (pendingScene >= 0) {
				int index = pendingScene;
				pendingScene = -1;
				Build(index);
			}
		}
	}

	public static class Host
	{
		public static readonly List<string> log = new List<string>();
		public static readonly List<Exception> errors = new List<Exception>();

		public static void Register(string sceneName, Action build) { Engine.scenes.Add(new KeyValuePair<string, Action>(sceneName, build)); }

		// Starts the game: builds the first scene in build order.
		public static void Launch()
		{
			Engine.pendingScene = -1;
			Engine.nextFrame.Clear();
			Engine.Build(0);
		}

		public static void Frames(int count = 1) { for (int i = 0; i < count; i++) Engine.Step(); }
		public static void Seconds(float seconds) { Frames(Mathf.CeilToInt(seconds / Time.step)); }

		public static GameObject Prefab(GameObject go)
		{
			Engine.MarkPrefab(go);
			return go;
		}

		public static void PointerDown(GameObject target) { Send<IPointerDownHandler>(target, h => h.OnPointerDown(new PointerEventData())); }
		public static void PointerUp(GameObject target) { Send<IPointerUpHandler>(target, h => h.OnPointerUp(new PointerEventData())); }
		/// <summary>
		/// The target gets the events directly, with no raycast, so a panel drawn over it doesn't
		/// block the tap as it would in Unity.
		/// </summary>
		public static void Tap(GameObject target)
		{
			PointerDown(target);
			PointerUp(target);
			Send<IPointerClickHandler>(target, h => h.OnPointerClick(new PointerEventData()));
		}

		private static void Send<T>(GameObject target, Action<T> action)
		{
			for (Transform t = target.transform; t != null; t = t.parent) {
				var handlers = t.gameObject.components.OfType<T>().Where(h => h is Behaviour b && b.enabled && b.gameObject.activeInHierarchy).ToList();
				if (handlers.Count > 0) {
					foreach (T h in handlers) action(h);
					return;
				}
			}
		}

		// Input.GetButtonUp(button) is true during the next frame.
		public static void Press(string button) { Engine.buttonsNext.Add(button); }

		public static void SendMessage(string objectName, string method, string value)
		{
			GameObject go = GameObject.Find(objectName);
			if (go == null) Debug.Log("SendMessage: no object named " + objectName);
			else go.SendMessage(method, value);
		}

		internal static void NextFrame(Action action) { Engine.nextFrame.Add(action); }
	}
}
