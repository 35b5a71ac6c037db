/*
 * Supplies DynamicScrollView with its item count and the object at each index.
 */
using UnityEngine;

public abstract class ScrollViewDelegate : MonoBehaviour
{
	public abstract GameObject ObjectAtIndex(int index);

	public abstract int Count { get; }
}
