// Stand-in for the Unity engine's built-in components: camera, colliders and raycasts, renderers,
// sprites and textures, sound, animation and particles. What a player would see or hear is printed
// as one line (Host.Print) and the last state is kept on the component.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Orthographic about its position, looking along +z.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float fieldOfView = 60;
		public float aspect => (float)Screen.width / Screen.height;
		public static Camera main => Host.objects.Where(g => g.tag == "MainCamera" && g.inScene && g.activeInHierarchy)
			.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		/// <summary>
		/// The camera is always mapped orthographically, and its rotation and fieldOfView are
		/// ignored. In Unity, a camera that is not set to orthographic uses a perspective
		/// projection.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
				c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3(((w.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
				((w.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, w.z - c.z);
		}
		public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward);
	}

	public class Collider : Component
	{
		internal virtual Vector3 Size => Vector3.one;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 Size => size;
	}

	public static class Physics
	{
		/// <summary>The nearest enabled collider of an active object whose box (its size times the world
		/// scale, about the world position) the ray passes through.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (GameObject g in Host.objects.Where(g => g.inScene && g.activeInHierarchy).ToList())
				foreach (Collider c in g.components.OfType<Collider>().Where(c => !c.destroyed))
				{
					// Boxes are axis-aligned here and ignore the object's rotation, unlike Unity,
					// where a BoxCollider rotates with its object.
					Vector3 p = g.transform.position, s = Vector3.Scale(c.Size, g.transform.lossyScale);
					float near = 0, far = float.MaxValue;
					float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
					float[] lo = { p.x - Math.Abs(s.x) / 2, p.y - Math.Abs(s.y) / 2, p.z - Math.Abs(s.z) / 2 };
					float[] hi = { p.x + Math.Abs(s.x) / 2, p.y + Math.Abs(s.y) / 2, p.z + Math.Abs(s.z) / 2 };
					for (int i = 0; i < 3 && near <= far; i++)
					{
						if (d[i] == 0) { if (o[i] < lo[i] || o[i] > hi[i]) near = float.MaxValue; continue; }
						float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
						near = Math.Max(near, Math.Min(t1, t2));
						far = Math.Min(far, Math.Max(t1, t2));
					}
					if (near <= far && near < hit.distance) hit = new RaycastHit { collider = c, distance = near };
				}
			return hit.collider != null;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Sprite : Object
	{
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { name = texture.name };
	}

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	/// <summary>Holds the PNG bytes it was given; width and height come from the PNG header.</summary>
	public class Texture2D : Texture
	{
		byte[] png = new byte[0];
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public byte[] EncodeToPNG() => png;
		internal void Load(byte[] data)
		{
			png = data;
			bool isPng = data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G';
			width = isPng ? data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19] : 8;
			height = isPng ? data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23] : 8;
		}
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1, volume = 1;
		bool muted;
		public bool mute
		{
			get => muted;
			set { if (value != muted) Host.Print("sound " + name + (value ? ": muted" : ": unmuted")); muted = value; }
		}
		public void Play() => Sound(clip);
		public void PlayOneShot(AudioClip c) => Sound(c);
		void Sound(AudioClip c) => Host.Print("sound " + name + ": " + (c == null ? "-" : c.name)
			+ (pitch != 1 ? " (pitch " + pitch + ")" : "") + (mute ? " (muted)" : ""));
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
		public string state { get; private set; } = "";
		public void Play(string stateName) { state = stateName; Host.Print("anim " + name + ": " + stateName); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
	}

	public struct AnimatorStateInfo
	{
		readonly string state;
		internal AnimatorStateInfo(string state) { this.state = state; }
		public bool IsName(string name) => state == name;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationState this[string clip] => states.TryGetValue(clip, out var s) ? s : states[clip] = new AnimationState();
		/// <summary>
		/// Only a print happens in this stub: normalizedTime in AnimationState never advances,
		/// unlike Unity, where it advances while the clip plays.
		/// </summary>
		public void Play(string clip) => Host.Print("anim " + name + ": " + clip);
		internal override Component Copy()
		{
			Animation a = (Animation)MemberwiseClone();
			a.states = new Dictionary<string, AnimationState>();
			return a;
		}
	}

	public class AnimationState
	{
		public float normalizedTime, speed = 1;
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public void Emit(int count) => Host.Print("particles " + name + ": " + count);
		public void Play() => Host.Print("particles " + name + ": play");
	}
}
