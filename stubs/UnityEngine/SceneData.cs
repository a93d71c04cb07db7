// Stand-in for the Unity engine (UnityEngine): what stands in for the missing scene and prefab data, and
// Instantiate. Not Unity's API. An object the host builds is a placeholder: a null serialized field of a
// UnityEngine.Object type on its components gets a new placeholder child named after the field, an array
// field created with a size is filled, and a FindChild, GetComponent or GetComponentInChildren on it that
// finds nothing makes the child or component, as the scene would have held it. Objects that scripts make
// themselves keep Unity's plain behaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class SceneData
	{
		const int MaxDepth = 6;
		static int depth;
		static readonly Assembly stubs = typeof(SceneData).Assembly;

		/// <summary>A new placeholder object under the parent (or at the root).</summary>
		public static GameObject NewObject(string name, Transform parent)
		{
			Engine.creatingAsset = parent != null && parent.gameObject.asset;
			GameObject go;
			try { go = new GameObject(name); }
			finally { Engine.creatingAsset = false; }
			go.placeholder = true;
			if (parent != null)
			{
				go.transform.SetParent(parent, false);
				go.layer = parent.gameObject.layer;
			}
			return go;
		}

		/// <summary>Adds a component to a placeholder and fills its null serialized fields.</summary>
		public static T Add<T>(GameObject go) where T : Component { return (T)Create(go, typeof(T)); }

		public static bool IsPlaceholder(GameObject go) { return go.placeholder; }

		/// <summary>Component types the scene would hold where the code asks for a base type.</summary>
		static Type Concrete(Type t)
		{
			if (t == typeof(Collider)) return typeof(BoxCollider);
			if (t == typeof(Collider2D)) return typeof(BoxCollider2D);
			if (t == typeof(Renderer)) return typeof(SpriteRenderer);
			if (t == typeof(UIWidget) || t == typeof(UIBasicSprite)) return typeof(UISprite);
			if (t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)) return null;
			return t.IsAbstract || t.IsInterface || !typeof(Component).IsAssignableFrom(t) ? null : t;
		}

		/// <summary>What a GetComponent on a placeholder makes: engine and library parts; the game's own scripts are placed by the host.</summary>
		internal static Component Lazy(GameObject go, Type type)
		{
			return type.Assembly == stubs ? Create(go, type) : null;
		}

		internal static Component Create(GameObject go, Type type)
		{
			Type t = Concrete(type);
			if (t == null || depth > MaxDepth) return null;
			if (t == typeof(Transform)) return go.transform;
			depth++;
			try
			{
				Engine.BeginDefer();
				Component c = go.AddComponent(t);
				// A tween in a scene waits for Play; one made by a script's Begin runs at once.
				if (c is UITweener) ((Behaviour)c).SetEnabledQuiet(false);
				Fill(c);
				Engine.EndDefer();
				return c;
			}
			finally { depth--; }
		}

		/// <summary>Gives every null serialized UnityEngine.Object field of the component a placeholder.</summary>
		public static void Fill(Component c)
		{
			for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!Serialized(f)) continue;
					Type ft = f.FieldType;
					if (typeof(Object).IsAssignableFrom(ft))
					{
						if (Object.IsNull((Object)f.GetValue(c))) f.SetValue(c, Make(f.Name, ft, c.transform));
					}
					else if (ft.IsArray && typeof(Object).IsAssignableFrom(ft.GetElementType()))
					{
						Array a = (Array)f.GetValue(c);
						if (a == null) continue;
						for (int i = 0; i < a.Length; i++)
							if (Object.IsNull((Object)a.GetValue(i))) a.SetValue(Make(f.Name + i, ft.GetElementType(), c.transform), i);
					}
				}
			}
		}

		static bool Serialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsNotSerialized || f.IsInitOnly) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
		}

		static Object Make(string name, Type type, Transform parent)
		{
			if (type == typeof(GameObject)) return NewObject(name, parent);
			return typeof(Component).IsAssignableFrom(type) ? Create(NewObject(name, parent), type) : null;
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			Component comp = original as Component;
			GameObject go = comp != null ? comp.gameObject : original as GameObject;
			if (go == null)
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, new Dictionary<object, object>(), true);
				copy.name = original.name;
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>();
			Engine.BeginDefer();
			GameObject root = CloneTree(go, null, map);
			root.name = go.name + "(Clone)";
			foreach (KeyValuePair<object, object> p in new List<KeyValuePair<object, object>>(map))
				if (p.Key is Component && !(p.Key is Transform)) CopyFields((Object)p.Key, (Object)p.Value, map, false);
			Engine.EndDefer();
			return comp != null ? (Object)map[comp] : root;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject dst = new GameObject(src.name);
			dst.placeholder = src.placeholder;
			dst.tag = src.tag;
			dst.layer = src.layer;
			dst.m_active = src.m_active;
			map[src] = dst;
			map[src.transform] = dst.transform;
			if (parent != null) dst.transform.SetParent(parent, false);
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localRotation = src.transform.localRotation;
			dst.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = dst;
				if (c is Behaviour) ((Behaviour)n).SetEnabledQuiet(((Behaviour)c).enabled);
				dst.components.Add(n);
				map[c] = n;
				Engine.Added(n);
			}
			foreach (Transform child in src.transform) CloneTree(child.gameObject, dst.transform, map);
			return dst;
		}

		/// <summary>
		/// Copies what Unity serializes: every field of a stand-in component, the serialized fields of a
		/// game script. References into the cloned hierarchy point at the clones.
		/// </summary>
		static void CopyFields(Object from, Object to, Dictionary<object, object> map, bool all)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				bool stub = all || t.Assembly == stubs;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly || !(stub || Serialized(f))) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			object mapped;
			if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
			if (v is EventDelegate) return ((EventDelegate)v).Retarget(o => (MonoBehaviour)Remap(o, map));
			if (v is Array)
			{
				Array a = (Array)((Array)v).Clone();
				for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
				return a;
			}
			if (v is IList && v.GetType().IsGenericType)
			{
				IList l = (IList)Activator.CreateInstance(v.GetType());
				foreach (object o in (IList)v) l.Add(Remap(o, map));
				return l;
			}
			return v;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
