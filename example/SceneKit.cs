// The engine's part of a scene load: makes a scene's root objects with the project's components
// (named by type, so a class that is not in the build yet is left out), then fills their
// serialized fields as a saved scene would, then wakes them all together.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public class SceneKit
{
	private static readonly Assembly[] Assemblies = { Assembly.Load("Assembly-CSharp"), typeof(MonoBehaviour).Assembly, Assembly.Load("Assembly-CSharp-firstpass") };
	private static int _placed;
	private readonly List<GameObject> _roots = new List<GameObject>();
	private readonly List<GameObject> _hidden = new List<GameObject>();
	private readonly Dictionary<GameObject, Type> _primary = new Dictionary<GameObject, Type>();
	private readonly bool _prefab;

	/// <summary>How many elements an array or list field gets, by field name; 1 when not named.</summary>
	public readonly Dictionary<string, int> Counts = new Dictionary<string, int>();

	public SceneKit(bool prefab = false) { _prefab = prefab; }

	public static Type Find(string typeName)
	{
		return Assemblies.Select(a => a.GetType(typeName) ?? a.GetType("UnityEngine." + typeName)).FirstOrDefault(t => t != null);
	}

	/// <summary>A root object holding the named components that exist; a field of its first component's type refers to it.</summary>
	public GameObject Root(string name, params string[] components)
	{
		GameObject go = _prefab ? Engine.NewPrefab(name) : new GameObject(name);
		go.SetActive(false);
		foreach (string c in components)
		{
			Type t = Find(c);
			if (t == null) continue;
			go.AddComponent(t);
			if (!_primary.ContainsKey(go)) _primary[go] = t;
		}
		_roots.Add(go);
		return go;
	}

	/// <summary>A root that the saved scene holds inactive, as a closed modal.</summary>
	public GameObject Hidden(GameObject root) { _hidden.Add(root); return root; }

	/// <summary>Points a serialized field of a root's component at another root (its component of the field's type, or the object itself).</summary>
	public void Wire(GameObject from, string component, string field, GameObject to)
	{
		Component c = from.GetComponent(Find(component));
		FieldInfo f = c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		f.SetValue(c, f.FieldType == typeof(GameObject) ? (object)to : to.GetComponent(f.FieldType));
	}

	public T Get<T>(string root) where T : Component
	{
		GameObject go = _roots.FirstOrDefault(r => r.name == root);
		return go == null ? null : go.GetComponent<T>();
	}

	/// <summary>Fills every empty object field, then wakes the roots in the order they were made.</summary>
	public void Finish()
	{
		foreach (GameObject root in _roots.ToList()) FillTree(root, 0);
		foreach (GameObject root in _roots) root.SetActive(!_hidden.Contains(root));
	}

	private void FillTree(GameObject go, int depth)
	{
		foreach (Component c in go.GetComponents<Component>().ToList()) Fill(c, depth);
	}

	private static IEnumerable<FieldInfo> Serialized(Type type)
	{
		for (Type t = type; t != null && t.Assembly != typeof(MonoBehaviour).Assembly; t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsNotSerialized && (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null)) yield return f;
	}

	private void Fill(Component c, int depth)
	{
		foreach (FieldInfo f in Serialized(c.GetType()))
		{
			Type ft = f.FieldType;
			object value = f.GetValue(c);
			if (typeof(Object).IsAssignableFrom(ft))
			{
				if ((Object)value == null) f.SetValue(c, Make(ft, f.Name, c.transform, depth));
			}
			else if (ft.IsArray && typeof(Object).IsAssignableFrom(ft.GetElementType()))
			{
				if (value == null || ((Array)value).Length == 0)
				{
					Type et = ft.GetElementType();
					Array a = Array.CreateInstance(et, Count(f.Name));
					for (int i = 0; i < a.Length; i++) a.SetValue(Make(et, f.Name + i, c.transform, depth), i);
					f.SetValue(c, a);
				}
			}
			else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && typeof(Object).IsAssignableFrom(ft.GetGenericArguments()[0]))
			{
				IList l = (IList)value ?? (IList)Activator.CreateInstance(ft);
				if (l.Count == 0)
					for (int i = 0; i < Count(f.Name); i++) l.Add(Make(ft.GetGenericArguments()[0], f.Name + i, c.transform, depth));
				f.SetValue(c, l);
			}
		}
	}

	private int Count(string field) { int n; return Counts.TryGetValue(field, out n) ? n : 1; }

	/// <summary>A root of the scene when one holds that type, else a blank child named after the field, set apart from the others.</summary>
	private Object Make(Type type, string name, Transform parent, int depth)
	{
		foreach (GameObject root in _roots)
		{
			if (type == typeof(GameObject) && root.name == name) return root;
			Type primary;
			if (typeof(Component).IsAssignableFrom(type) && _primary.TryGetValue(root, out primary) && type.IsAssignableFrom(primary)) return root.GetComponent(type);
		}
		if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject))
		{
			if (type.IsAbstract) return null;
			Object asset = (Object)Activator.CreateInstance(type, true);
			asset.name = name;
			return asset;
		}
		if (depth > 3) return null;
		GameObject go = _prefab ? Engine.NewPrefab(name) : new GameObject(name);
		go.transform.SetParent(parent, false);
		_placed++;
		go.transform.position = new Vector3(-2000 + 3 * (_placed % 400), -1000 - 3 * (_placed / 400), 0);
		if (type == typeof(GameObject)) return go;
		if (type == typeof(Transform)) return go.transform;
		Component comp = go.AddComponent(type);
		FillTree(go, depth + 1);
		return comp;
	}
}
