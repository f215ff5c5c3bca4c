using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reuses copies of a prefab: Spawn takes a recycled copy (or instantiates one), Recycle
/// deactivates a spawned copy and keeps it for the next Spawn of the same prefab. A prefab
/// without a pool always gets a fresh copy, and recycling an object no pool spawned destroys it.
/// </summary>
public static class ObjectPool
{
	private static Dictionary<Component, List<Component>> _pooledObjects = new Dictionary<Component, List<Component>>();
	private static Dictionary<GameObject, Component> _spawnedObjects = new Dictionary<GameObject, Component>();

	public static void CreatePool<T>(T prefab) where T : Component
	{
		if (!_pooledObjects.ContainsKey(prefab))
			_pooledObjects.Add(prefab, new List<Component>());
	}

	public static T Spawn<T>(this T prefab) where T : Component
	{
		return Spawn<T>(prefab, Vector3.zero, Quaternion.identity);
	}

	public static T Spawn<T>(this T prefab, Vector3 position, Quaternion rotation) where T : Component
	{
		List<Component> list;
		if (!_pooledObjects.TryGetValue(prefab, out list))
			return Instantiate(prefab, position, rotation);

		T obj = null;
		// Copies destroyed since they were recycled (a scene change) are dropped.
		while (list.Count > 0 && obj == null)
		{
			obj = (T)list[0];
			list.RemoveAt(0);
		}

		if (obj != null)
		{
			obj.transform.parent = null;
			obj.transform.position = position;
			obj.transform.rotation = rotation;
			obj.gameObject.SetActive(true);
		}
		else
		{
			obj = Instantiate(prefab, position, rotation);
		}

		_spawnedObjects[obj.gameObject] = prefab;
		return obj;
	}

	public static void Recycle<T>(this T obj) where T : Component
	{
		Component prefab;
		if (_spawnedObjects.TryGetValue(obj.gameObject, out prefab))
		{
			_spawnedObjects.Remove(obj.gameObject);
			_pooledObjects[prefab].Add(obj);
			obj.gameObject.SetActive(false);
		}
		else
		{
			Object.Destroy(obj.gameObject);
		}
	}

	private static T Instantiate<T>(T prefab, Vector3 position, Quaternion rotation) where T : Component
	{
		GameObject go = (GameObject)Object.Instantiate(prefab.gameObject, position, rotation);
		return go.GetComponent<T>();
	}
}
