using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene pool: reuses returned objects and instantiates a matching prefab when none is free.
/// </summary>
public class ObjectPool<TSelf, T> : SingletonMonoBehaviour<TSelf> where TSelf : MonoBehaviour where T : Component
{
	public T[] prefabs;
	readonly List<T> free = new List<T>();

	protected T Get(Predicate<T> match)
	{
		T item = free.Find(match);
		if(item != null) {
			free.Remove(item);
		} else {
			item = Instantiate(Array.Find(prefabs, match));
		}
		item.gameObject.SetActive(true);
		return item;
	}

	protected void Push(T item)
	{
		item.gameObject.SetActive(false);
		if(!free.Contains(item)) {
			free.Add(item);
		}
	}
}
