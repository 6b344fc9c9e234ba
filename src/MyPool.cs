using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// GameObject pool: clones of a prefab are deactivated on Destroy and reused by Instantiate.
/// Pooled objects belong to the scene, so a scene load destroys them; those are skipped.
/// </summary>
public static class MyPool
{
	// Inactive clones by prefab, and the prefab of every clone made here.
	private static Dictionary<GameObject, Stack<GameObject>> _free = new Dictionary<GameObject, Stack<GameObject>>(ReferenceEqualityComparer.Instance);
	private static Dictionary<GameObject, GameObject> _prefabs = new Dictionary<GameObject, GameObject>(ReferenceEqualityComparer.Instance);

	public static GameObject Instantiate(GameObject prefab)
	{
		return Instantiate(prefab, prefab.transform.position, prefab.transform.rotation);
	}

	public static GameObject Instantiate(GameObject prefab, Vector3 pos, Quaternion rot)
	{
		Stack<GameObject> free;
		if (_free.TryGetValue(prefab, out free))
		{
			while (free.Count > 0)
			{
				GameObject obj = free.Pop();
				if (obj == null)
				{
					_prefabs.Remove(obj);
					continue;
				}
				obj.transform.position = pos;
				obj.transform.rotation = rot;
				obj.SetActive(true);
				return obj;
			}
		}

		GameObject clone = Object.Instantiate(prefab, pos, rot);
		_prefabs[clone] = prefab;
		return clone;
	}

	public static void Destroy(GameObject obj)
	{
		obj.SetActive(false);
		GameObject prefab = _prefabs[obj];
		Stack<GameObject> free;
		if (!_free.TryGetValue(prefab, out free))
		{
			free = new Stack<GameObject>();
			_free.Add(prefab, free);
		}
		free.Push(obj);
	}
}
