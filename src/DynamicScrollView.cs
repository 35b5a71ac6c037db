/*
 * Fills itself with objects supplied by a ScrollViewDelegate, parented under this GameObject, and
 * tracks them in currentItems; Count and GetObjectAt run Init lazily whenever the list is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class DynamicScrollView : MonoBehaviour
{
	public readonly List<GameObject> currentItems = new List<GameObject>();

	public ScrollViewDelegate scrollDelegate;

	public bool initOnStart = false;

	void Start()
	{
		if (initOnStart)
		{
			Init();
		}
	}
	
	public void Clear()
	{
		foreach (var obj in currentItems)
		{
			Destroy(obj.gameObject);
		}

		currentItems.Clear();
	}

	[ContextMenu("Init scroll")]
	public void Init()
	{
		// Previous items are destroyed first, so repeated Init calls don't duplicate children.
		Clear();

		int count = scrollDelegate.Count;
		for (int i = 0; i < count; ++i)
		{
			GameObject obj = scrollDelegate.ObjectAtIndex(i);
			obj.SetParentAndReset(gameObject);
			currentItems.Add(obj);
		}
	}

	public GameObject GetObjectAt(int index)
	{
		if (currentItems == null || currentItems.Count == 0)
		{
			Init();
		}

		return currentItems[index];
	}

	public int Count
	{
		get
		{
			if (currentItems == null || currentItems.Count == 0)
			{
				Init();
			}
			return currentItems.Count;
		}
	}
}
