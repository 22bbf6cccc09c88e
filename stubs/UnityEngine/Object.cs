// Stand-in for the Unity engine (UnityEngine.dll): objects, game objects, components and scripts.
// It keeps the scene in memory and draws nothing; Host runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class Object
	{
		string objName;
		internal bool destroyed;

		public virtual string name { get => objName; set => objName = value; }

		static bool IsNull(Object o) => (object)o == null || o.destroyed;
		public static implicit operator bool(Object o) => !IsNull(o);
		public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object b ? this == b : o == null && IsNull(this);
		public override int GetHashCode() => base.GetHashCode();

		public static void Destroy(Object o) { if (o) Host.pendingDestroy.Add(o); }
		public static Object Instantiate(Object original) => Host.Clone(original);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Host.Clone(original);
			// Unity also accepts a component here and returns the matching component of the copy;
			// in this stub a copy that is not a GameObject fails at this cast.
			Transform t = ((GameObject)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool asset;
		/// <summary>
		/// Any string is accepted as a tag here, unlike Unity, which throws when a tag not defined
		/// in the project is set.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			transform = (Transform)AddComponent(typeof(Transform));
			Host.objects.Add(this);
			foreach (Type t in types) AddComponent(t);
		}

		public GameObject gameObject => this;
		public bool activeSelf => activeSelfValue;
		public bool activeInHierarchy => !destroyed && activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal bool inScene => !destroyed && !Root().asset;
		internal GameObject Root() => transform.parent == null ? this : transform.parent.gameObject.Root();

		public void SetActive(bool value)
		{
			if (activeSelfValue == value) return;
			activeSelfValue = value;
			if (!value) Host.DisableInactive(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent>(true))
				if (GetComponent(r.requiredType) == null) AddComponent(r.requiredType);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));

		/// <summary>Calls the method on every script of this object, whatever its visibility.</summary>
		public void SendMessage(string methodName)
		{
			bool received = false;
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
				if (Host.Invoke(mb, methodName)) received = true;
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver on " + name + "!");
		}

		/// <summary>
		/// The whole name is matched, unlike Unity, which reads a name containing a slash as a
		/// path.
		/// </summary>
		public static GameObject Find(string name) =>
			Host.objects.FirstOrDefault(g => g.name == name && g.inScene && g.activeInHierarchy);
	}

	public class Component : Object
	{
		internal GameObject owner;
		public GameObject gameObject => owner;
		public Transform transform => owner.transform;
		/// <summary>
		/// Only the getter is overridden, so setting name on a component stores a value this getter
		/// never reads, unlike Unity, where it renames the game object.
		/// </summary>
		public override string name => owner.name;
		public T GetComponent<T>() => owner.GetComponent<T>();
		/// <summary>The copy that Instantiate makes of an engine component: its settings.</summary>
		internal virtual Component Copy() => (Component)MemberwiseClone();
	}

	public class Transform : Component
	{
		Transform parentValue;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 lossyScale => parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale);
		public Quaternion rotation
		{
			get => parentValue == null ? localRotation : parentValue.rotation * localRotation;
			set => localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value;
		}
		public Vector3 position
		{
			get => parentValue == null ? localPosition : parentValue.position + parentValue.rotation * Vector3.Scale(parentValue.lossyScale, localPosition);
			set => localPosition = parentValue == null ? value : Vector3.Divide(Quaternion.Inverse(parentValue.rotation) * (value - parentValue.position), parentValue.lossyScale);
		}

		/// <summary>Setting the parent keeps the world position, rotation and scale, as in Unity.</summary>
		public Transform parent
		{
			get => parentValue;
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				SetParentKeepLocal(value);
				position = p;
				rotation = r;
				localScale = value == null ? s : Vector3.Divide(s, value.lossyScale);
			}
		}

		internal void SetParentKeepLocal(Transform p)
		{
			parentValue?.children.Remove(this);
			parentValue = p;
			p?.children.Add(this);
		}

		/// <summary>
		/// Only direct children are matched by whole name, unlike Unity, which also takes a path.
		/// </summary>
		public Transform Find(string n) => children.FirstOrDefault(c => c.name == n && !c.destroyed);
		public Transform GetChild(int index) => children[index];
		internal override Component Copy() => throw new InvalidOperationException();
	}

	public class Behaviour : Component
	{
		bool enabledValue = true;
		public bool enabled
		{
			get => enabledValue;
			set
			{
				if (enabledValue == value) return;
				enabledValue = value;
				if (!value && this is MonoBehaviour mb) Host.Disable(mb);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, live;

		/// <summary>Runs an IEnumerator method as a coroutine; any other method is simply called.</summary>
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Host.Method(GetType(), methodName);
			if (m == null) { Debug.LogError("Coroutine " + methodName + " couldn't be started!"); return null; }
			object r;
			try { r = m.Invoke(this, null); }
			catch (TargetInvocationException x) { ExceptionDispatchInfo.Capture(x.InnerException).Throw(); throw; }
			return r is IEnumerator e ? Host.StartCoroutine(this, e, methodName) : null;
		}
		public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine, null);
		public void StopCoroutine(string methodName) => Host.StopCoroutines(this, methodName);
		public void StopAllCoroutines() => Host.StopCoroutines(this, null);
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal object waitFor;
		internal int frame;
		internal double until;
		internal bool done, atEnd;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type requiredType;
		public RequireComponent(Type requiredComponent) { requiredType = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
}
