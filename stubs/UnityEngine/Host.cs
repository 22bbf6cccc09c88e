// Stand-in for the Unity player loop: the stand-in's own API, which the example and the tests drive.
// It runs frames (Awake/OnEnable, Start, mouse events, Update, coroutines, LateUpdate, OnGUI, end of
// frame, Destroy), moves the pointer, presses keys, keeps the assets and resets to an empty scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>
		/// Each frame advances a fixed 1/60 s of game time before Time.timeScale is applied, unlike
		/// Unity, where deltaTime follows how long the frame really took.
		/// </summary>
		public const float FrameTime = 1 / 60f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<string> labels = new List<string>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static double now;
		static bool endOfFrame, held, pressNext, releaseNext;
		static KeyCode keyNext;
		static GameObject mouseTarget;

		/// <summary>Every line printed since the last Reset, and the script exceptions among them.</summary>
		public static readonly List<string> Lines = new List<string>();
		public static readonly List<string> Errors = new List<string>();
		public static TextWriter Out = Console.Out;
		public static bool quit;
		/// <summary>Run keeps pace with the clock (the example), instead of running frames at once (the tests).</summary>
		public static bool realTime;

		public static void Print(string line)
		{
			Lines.Add(line);
			Out?.WriteLine(line);
		}

		/// <summary>An empty scene, no assets, PlayerPrefs read afresh from this folder.</summary>
		public static void Reset(string persistentDataPath, int width = 1920, int height = 1080)
		{
			objects.Clear(); assets.Clear(); pendingDestroy.Clear(); labels.Clear(); coroutines.Clear();
			Lines.Clear(); Errors.Clear();
			quit = held = pressNext = releaseNext = false;
			keyNext = KeyCode.None;
			mouseTarget = null;
			now = 0;
			Time.time = 0; Time.frameCount = 0; Time.timeScale = 1; Time.fixedDeltaTime = 0.02f;
			Screen.width = width; Screen.height = height;
			Application.persistentDataPath = persistentDataPath;
			PlayerPrefs.Forget();
			// Random restarts from the same seed on every Reset, so runs repeat exactly, unlike
			// Unity, whose generator gets a different seed each launch.
			Random.generator = new System.Random(0);
			GooglePlayGames.PlayGamesPlatform.instance = null;
			Purchasing.TestStore.paysNext = false;
		}

		/// <summary>Registers a prefab or other asset for Resources.Load; it leaves the scene.</summary>
		public static void Register(string path, GameObject asset)
		{
			asset.asset = true;
			assets[path] = asset;
		}

		public static void Frame()
		{
			Time.frameCount++;
			Time.deltaTime = FrameTime * Time.timeScale;
			now += Time.deltaTime;
			Time.time = (float)now;
			Input.down = pressNext; Input.up = releaseNext; Input.key = keyNext;
			pressNext = releaseNext = false;
			keyNext = KeyCode.None;

			// Scripts that appear during this frame are not live before the next one, so one list serves
			// every pass; each call checks again that its script is still live.
			List<MonoBehaviour> scripts = objects.Where(g => g.inScene && g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			// Awake and OnEnable of new or newly active scripts run only when the next frame
			// begins here, unlike Unity, which calls them inside Instantiate or SetActive.
			foreach (MonoBehaviour mb in scripts)
			{
				if (!mb.destroyed && !mb.awoken && mb.gameObject.activeInHierarchy) { mb.awoken = true; Call(mb, "Awake"); }
				if (!mb.destroyed && mb.enabled && !mb.live && mb.gameObject.activeInHierarchy) { mb.live = true; Call(mb, "OnEnable"); }
			}
			foreach (MonoBehaviour mb in scripts)
				if (Live(mb) && !mb.started) { mb.started = true; Invoke(mb, "Start"); }
			MouseEvents();
			Each(scripts, "Update");
			RunCoroutines();
			Each(scripts, "LateUpdate");
			DestroyPending();
			labels.Clear();
			// OnGUI runs once a frame here, after the destroy pass; Unity may call it several
			// times a frame, once for each GUI event.
			Each(scripts, "OnGUI");
			endOfFrame = true;
			RunCoroutines();
			endOfFrame = false;
			DestroyPending();
			Input.down = Input.up = false;
			Input.key = KeyCode.None;
		}

		/// <summary>Frames for this many seconds of real time (game time follows Time.timeScale).</summary>
		public static void Run(float seconds)
		{
			System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
			for (int n = 1; n <= (int)Math.Round(seconds / FrameTime) && !quit; n++)
			{
				Frame();
				if (realTime) System.Threading.Thread.Sleep(Math.Max(0, (int)(n * FrameTime * 1000 - clock.ElapsedMilliseconds)));
			}
		}

		public static void Press(Vector2 screenPoint) { Input.mousePosition = screenPoint; pressNext = held = true; Frame(); }
		public static void Move(Vector2 screenPoint) { Input.mousePosition = screenPoint; Frame(); }
		public static void Release() { releaseNext = true; held = false; Frame(); }
		public static void Key(KeyCode key) { keyNext = key; Frame(); }

		/// <summary>Where an active object stands on the screen, or null when there is none by that name.</summary>
		public static Vector2? ScreenPoint(string name)
		{
			GameObject g = GameObject.Find(name);
			return g == null ? null : (Vector2?)Camera.main.WorldToScreenPoint(g.transform.position);
		}

		/// <summary>Presses on the named object, moves by (dx, dy) pixels over that many frames, and releases.</summary>
		public static bool Drag(string name, float dx, float dy, int frames)
		{
			if (!(ScreenPoint(name) is Vector2 p)) return false;
			Press(p);
			for (int i = 1; i <= frames; i++) Move(new Vector2(p.x + dx * i / frames, p.y + dy * i / frames));
			Release();
			return true;
		}

		public static bool Tap(string name) => Drag(name, 0, 0, 0);

		/// <summary>Every active UI Text ("name: text") and the GUI labels of the last frame.</summary>
		public static List<string> Texts() =>
			objects.Where(g => g.inScene && g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<UI.Text>().Where(t => !t.destroyed && t.enabled).Select(t => t.name + ": " + t.text))
				.Concat(labels.Select(l => "label: " + l)).ToList();

		static bool Live(MonoBehaviour mb) => !mb.destroyed && mb.live && mb.enabled && mb.gameObject.inScene && mb.gameObject.activeInHierarchy;

		static void Each(List<MonoBehaviour> scripts, string message)
		{
			foreach (MonoBehaviour mb in scripts)
				if (Live(mb) && mb.started) Call(mb, message);
		}

		static void MouseEvents()
		{
			if (Input.down)
			{
				Camera cam = Camera.main;
				mouseTarget = cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out RaycastHit hit) ? hit.collider.gameObject : null;
				Send(mouseTarget, "OnMouseDown");
			}
			else if (Input.up) { Send(mouseTarget, "OnMouseUp"); mouseTarget = null; }
			else if (held) Send(mouseTarget, "OnMouseDrag");
		}

		static void Send(GameObject g, string message)
		{
			if (g == null) return;
			foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
				if (Live(mb)) Invoke(mb, message);
		}

		internal static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == 0);
			return methods[(type, name)] = m;
		}

		/// <summary>Calls the method by name; one that returns IEnumerator runs as a coroutine.
		/// False when the script has no such method.</summary>
		internal static bool Invoke(MonoBehaviour mb, string name)
		{
			MethodInfo m = Method(mb.GetType(), name);
			if (m == null) return false;
			object r = Call(mb, m);
			if (r is IEnumerator e) StartCoroutine(mb, e, name);
			return true;
		}

		static void Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = Method(mb.GetType(), name);
			if (m != null) Call(mb, m);
		}

		static object Call(MonoBehaviour mb, MethodInfo m)
		{
			try { return m.Invoke(mb, null); }
			catch (TargetInvocationException e) { Report(e.InnerException); return null; }
		}

		static void Report(Exception e)
		{
			Errors.Add(e.ToString());
			Print("exception " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = name };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Report(e); more = false; }
			if (!more) { c.done = true; coroutines.Remove(c); return; }
			c.waitFor = c.routine.Current;
			c.frame = Time.frameCount;
			c.atEnd = endOfFrame;
			if (c.waitFor is WaitForSeconds w) c.until = now + w.seconds;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.done) continue;
				bool later = c.frame < Time.frameCount;
				bool ready = c.waitFor is WaitForEndOfFrame ? endOfFrame && (later || !c.atEnd)
					: !endOfFrame && (c.waitFor is WaitForSeconds ? later && now >= c.until - 1e-6
					: c.waitFor is Coroutine child ? child.done
					: c.waitFor is WWW www ? www.isDone
					: later);
				if (ready) Step(c);
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine c in coroutines.Where(c => c.owner == (object)owner && (name == null || c.methodName == name)).ToList())
			{
				c.done = true;
				coroutines.Remove(c);
			}
		}

		internal static void Disable(MonoBehaviour mb)
		{
			if (!mb.live) return;
			mb.live = false;
			Call(mb, "OnDisable");
			StopCoroutines(mb, null);
		}

		internal static void DisableInactive(GameObject g)
		{
			foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
				if (!g.activeInHierarchy) Disable(mb);
			foreach (Transform child in g.transform.children.ToList()) DisableInactive(child.gameObject);
		}

		static void DestroyPending()
		{
			while (pendingDestroy.Count > 0)
			{
				List<Object> list = pendingDestroy.ToList();
				pendingDestroy.Clear();
				foreach (Object o in list.Where(o => !o.destroyed))
					if (o is GameObject g) { DestroyTree(g); g.transform.SetParentKeepLocal(null); }
					else if (o is Component c) DestroyComponent(c);
					else o.destroyed = true;
			}
		}

		static void DestroyTree(GameObject g)
		{
			foreach (Transform child in g.transform.children.ToList()) DestroyTree(child.gameObject);
			foreach (Component c in g.components.ToList()) DestroyComponent(c);
			g.destroyed = true;
			objects.Remove(g);
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb) Disable(mb);
			c.destroyed = true;
			if (!(c is Transform)) c.owner.components.Remove(c);
		}

		internal static Object Clone(Object original)
		{
			GameObject source = (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, map);
			copy.name = source.name + "(Clone)";
			// Only public instance fields are carried over to the clone's scripts, unlike Unity,
			// which also copies private fields marked SerializeField.
			foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is MonoBehaviour))
				foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> map) =>
			value is Object o && map.TryGetValue(o, out Object m) ? m : value;

		/// <summary>Scripts start fresh (their public fields are copied afterwards), engine components
		/// are copied with their settings.</summary>
		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(source.name) { tag = source.tag, activeSelfValue = source.activeSelfValue };
			g.transform.localPosition = source.transform.localPosition;
			g.transform.localRotation = source.transform.localRotation;
			g.transform.localScale = source.transform.localScale;
			map[source] = g;
			map[source.transform] = g.transform;
			foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed))
			{
				Component k = c is MonoBehaviour ? (Component)Activator.CreateInstance(c.GetType(), true) : c.Copy();
				k.owner = g;
				if (k is Behaviour b) b.enabled = ((Behaviour)c).enabled;
				g.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in source.transform.children.Where(t => !t.destroyed))
				CopyTree(child.gameObject, map).transform.SetParentKeepLocal(g.transform);
			return g;
		}
	}
}
