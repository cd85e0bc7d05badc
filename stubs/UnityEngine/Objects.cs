// A stand-in for the Unity engine: Object, Component, Behaviour, MonoBehaviour, GameObject and Transform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal string m_name = "";
		internal bool m_destroyed;

		public string name
		{
			get { Component c = this as Component; return c != null && c.m_go != null ? c.m_go.m_name : m_name; }
			set { Component c = this as Component; if (c != null && c.m_go != null) c.m_go.m_name = value; else m_name = value; }
		}

		// Unity's fake null: a destroyed object compares equal to null
		static bool IsNull(Object o) { return (object)o == null || o.m_destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return this == (o as Object); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

		public static Object Instantiate(Object original) { return World.Instantiate(original); }
		public static void Destroy(Object obj) { World.Destroy(obj); }
	}

	public class Component : Object
	{
		internal GameObject m_go;
		internal bool m_awoken, m_started;
		internal long m_order;

		public GameObject gameObject { get { return m_go; } }
		public Transform transform { get { return m_go.transform; } }
		public Renderer renderer { get { return m_go.renderer; } }
		public AudioSource audio { get { return m_go.audio; } }
		public Animation animation { get { return m_go.animation; } }
		public GUITexture guiTexture { get { return m_go.guiTexture; } }
		public GUIText guiText { get { return m_go.guiText; } }
		public ParticleSystem particleSystem { get { return m_go.particleSystem; } }
		public Camera camera { get { return m_go.camera; } }

		public T GetComponent<T>() where T : Component { return m_go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return m_go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return m_go.GetComponentsInChildren<T>(); }

		// fixes up engine state after Instantiate copied the fields
		internal virtual void OnCloned() { }
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;
		/// <summary>
		/// Setting enabled only stores the flag in this stub. Unity also calls OnEnable or
		/// OnDisable on the script when the value changes.
		/// </summary>
		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) { World.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { World.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke(string methodName) { World.CancelInvoke(this, methodName); }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> m_components = new List<Component>();
		internal Transform m_transform;
		internal bool m_activeSelf = true;
		internal bool m_asset;
		public int layer;
		public bool isStatic;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			m_name = name;
			m_asset = World.BuildingAsset;
			World.AddObject(this);
			m_transform = new Transform();
			World.AttachComponent(this, m_transform);
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_transform; t != null; t = t.m_parent)
					if (!t.m_go.m_activeSelf) return false;
				return true;
			}
		}
		// Unity 3 property: reads the state in the hierarchy, writes like SetActive
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		/// <summary>
		/// Turning an object off only clears the flag here. Unity also calls OnDisable on the
		/// enabled scripts of that object and its active children.
		/// </summary>
		public void SetActive(bool value)
		{
			m_activeSelf = value;
			if (value) World.WakeSubtree(this);
		}

		public void SetActiveRecursively(bool state)
		{
			SetSelfRecursive(m_transform, state);
			if (state) World.WakeSubtree(this);
		}

		static void SetSelfRecursive(Transform t, bool state)
		{
			t.m_go.m_activeSelf = state;
			foreach (Transform c in t.m_children) SetSelfRecursive(c, state);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			World.AttachComponent(this, c);
			World.WakeAdded(c);
			return c;
		}

		internal Component GetComponent(Type t)
		{
			foreach (Component c in m_components)
				if (t.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		// Unity 4: only components on objects active in the hierarchy; this object first, then depth first
		public T GetComponentInChildren<T>() where T : Component
		{
			if (activeInHierarchy)
			{
				T c = GetComponent<T>();
				if (c != null) return c;
			}
			foreach (Transform child in m_transform.m_children.ToArray())
			{
				T c = child.m_go.GetComponentInChildren<T>();
				if (c != null) return c;
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> list = new List<T>();
			CollectInChildren(m_transform, list);
			return list.ToArray();
		}

		static void CollectInChildren<T>(Transform t, List<T> list) where T : Component
		{
			if (t.m_go.activeInHierarchy)
				foreach (Component c in t.m_go.m_components)
					if (c is T) list.Add((T)c);
			foreach (Transform child in t.m_children) CollectInChildren(child, list);
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal List<Transform> m_children = new List<Transform>();
		internal Vector3 m_localPosition;
		internal Quaternion m_localRotation = Quaternion.identity;
		internal Vector3 m_localScale = Vector3.one;

		internal Vector3 TransformPoint(Vector3 p)
		{
			Vector3 r = m_localPosition + m_localRotation * Vector3.Scale(m_localScale, p);
			return m_parent == null ? r : m_parent.TransformPoint(r);
		}

		internal Vector3 InverseTransformPoint(Vector3 w)
		{
			Vector3 p = m_parent == null ? w : m_parent.InverseTransformPoint(w);
			Vector3 r = Quaternion.Inverse(m_localRotation) * (p - m_localPosition);
			return new Vector3(Div(r.x, m_localScale.x), Div(r.y, m_localScale.y), Div(r.z, m_localScale.z));
		}

		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		public Vector3 position
		{
			get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
			set { m_localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}
		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }

		public Quaternion rotation
		{
			get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
			set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}
		internal Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return m_localRotation.eulerAngles; } set { m_localRotation = Quaternion.Euler(value); } }

		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
		internal Vector3 lossyScale { get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		// keeps the world pose, as Unity's parent setter does
		public Transform parent
		{
			get { return m_parent; }
			set
			{
				Vector3 pos = position, scale = lossyScale;
				Quaternion rot = rotation;
				if (m_parent != null) m_parent.m_children.Remove(this);
				m_parent = value;
				if (value != null) value.m_children.Add(this);
				position = pos;
				rotation = rot;
				if (value != null)
				{
					Vector3 ps = value.lossyScale;
					m_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
				}
				else m_localScale = scale;
				World.WakeSubtree(m_go);
			}
		}

		public int childCount { get { return m_children.Count; } }
		public Transform GetChild(int index) { return m_children[index]; }

		// a path of names separated by '/', inactive children included
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform found = null;
				foreach (Transform c in t.m_children)
					if (c.name == part) { found = c; break; }
				if (found == null) return null;
				t = found;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }

		public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }

		public void Rotate(Vector3 eulerAngles) { m_localRotation = m_localRotation * Quaternion.Euler(eulerAngles); }
		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }
		public void Rotate(Vector3 axis, float angle) { m_localRotation = m_localRotation * Quaternion.AngleAxis(angle, axis); }
	}
}
