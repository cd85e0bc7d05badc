// A stand-in for the Unity engine: built-in components and assets (nothing is rendered and no sound plays).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }

	public class AudioClip : Object { }

	public class TextAsset : Object
	{
		string m_text;
		public TextAsset() { m_text = ""; }
		public TextAsset(string text) { m_text = text; }
		public string text { get { return m_text; } }
	}

	public class Mesh : Object
	{
		public Vector2[] uv;
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = new Color(1f, 1f, 1f, 1f);
		public Vector2 mainTextureOffset;

		public Material() { }
		public Material(Material source)
		{
			m_name = source.m_name;
			mainTexture = source.mainTexture;
			color = source.color;
			mainTextureOffset = source.mainTextureOffset;
		}
	}

	public class Renderer : Component
	{
		Material m_shared;
		Material m_own;
		bool m_enabled = true;

		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
		public Material sharedMaterial { get { return m_shared; } set { m_shared = value; m_own = null; } }
		// as Unity: the first use of .material gives this renderer its own copy
		public Material material
		{
			get
			{
				if (m_shared == null) m_shared = m_own = new Material();
				if (m_own != m_shared) { m_shared = new Material(m_shared); m_own = m_shared; }
				return m_own;
			}
			set { m_shared = value; m_own = value; }
		}

		internal override void OnCloned() { m_own = null; }
	}

	public class ParticleSystem : Component
	{
		public float emissionRate = 10f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public float pitch = 1f;
		public float time;
		public void Play() { }
		public void Stop() { time = 0; }
	}

	public class AnimationState
	{
		public float speed = 1f;
		public float time;
		public float length;
		internal bool m_playing;

		public float normalizedTime
		{
			get { return length > 0 ? time / length : 0f; }
			set { time = value * length; }
		}
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();

		// any clip name: blank clips are created on demand with the length the host set
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!m_states.TryGetValue(name, out s))
				{
					s = new AnimationState();
					float len;
					if (EngineHost.ClipLengths.TryGetValue(name, out len)) s.length = len;
					m_states[name] = s;
				}
				return s;
			}
		}

		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			foreach (AnimationState o in m_states.Values)
				if (o != s) { o.m_playing = false; o.time = 0; }
			s.m_playing = true;
			// Always true here, even for a name that has no clip; Unity returns false when the
			// clip cannot be played.
			return true;
		}
		public void CrossFade(string animation) { Play(animation); }
		/// <summary>
		/// fadeLength is ignored and the switch is instant, whereas Unity blends the clips over
		/// that time.
		/// </summary>
		public void CrossFade(string animation, float fadeLength) { Play(animation); }

		public void Stop()
		{
			foreach (AnimationState s in m_states.Values) { s.m_playing = false; s.time = 0; }
		}

		public bool IsPlaying(string name)
		{
			AnimationState s;
			return m_states.TryGetValue(name, out s) && s.m_playing && s.time < s.length;
		}

		// called once a frame by the frame loop
		internal void Advance(float dt)
		{
			foreach (AnimationState s in m_states.Values)
			{
				if (!s.m_playing) continue;
				s.time += dt * s.speed;
				// A state always stops and rewinds on reaching its length, while Unity loops a
				// clip whose wrap mode is Loop.
				if (s.time >= s.length) { s.m_playing = false; s.time = 0; }
			}
		}

		internal override void OnCloned()
		{
			Dictionary<string, AnimationState> copy = new Dictionary<string, AnimationState>();
			foreach (KeyValuePair<string, AnimationState> kv in m_states)
				copy[kv.Key] = new AnimationState { speed = kv.Value.speed, time = kv.Value.time, length = kv.Value.length, m_playing = kv.Value.m_playing };
			m_states = copy;
		}
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		public Rect GetScreenRect()
		{
			Vector3 p = transform.position, s = transform.localScale;
			float w = Screen.width, h = Screen.height;
			return new Rect(p.x * w - s.x * w / 2 + pixelInset.x, p.y * h - s.y * h / 2 + pixelInset.y,
				s.x * w + pixelInset.width, s.y * h + pixelInset.height);
		}
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public Material material;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float near = 0.3f;

		// the enabled camera on an active object named "Main Camera", else the first enabled one on an active object
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Component c in World.Components)
				{
					Camera cam = c as Camera;
					if (cam == null || !cam.enabled || cam.m_go.m_asset || !cam.m_go.activeInHierarchy) continue;
					// The camera is matched by object name here; Unity picks it by the MainCamera
					// tag.
					if (cam.m_go.m_name == "Main Camera") return cam;
					if (first == null) first = cam;
				}
				return first;
			}
		}
		public static Camera mainCamera { get { return main; } }

		// perspective: z is the distance in front of the camera
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float w = Screen.width, h = Screen.height;
			float halfH = p.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			float halfW = halfH * w / h;
			Vector3 local = new Vector3((2 * p.x / w - 1) * halfW, (2 * p.y / h - 1) * halfH, p.z);
			return transform.position + transform.rotation * local;
		}
	}

	public struct ContactPoint
	{
		internal Vector3 m_point;
		public Vector3 point { get { return m_point; } }
	}

	public class Collision
	{
		internal GameObject m_other;
		internal ContactPoint[] m_contacts;
		public GameObject gameObject { get { return m_other; } }
		public Transform transform { get { return m_other.transform; } }
		public ContactPoint[] contacts { get { return m_contacts; } }
	}

	public static class StaticBatchingUtility
	{
		/// <summary>
		/// Empty body: nothing is combined, unlike Unity, which batches the static meshes under the
		/// root.
		/// </summary>
		public static void Combine(GameObject staticBatchRoot) { }
	}
}
