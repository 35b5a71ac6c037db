/*
 * Generic wrapper that clones a Unity object through Object.Instantiate and keeps its type.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public static class ObjectExt {
	
	public static T Instantiate<T>(T source) where T : Object {
		return Object.Instantiate(source);
	}
}
