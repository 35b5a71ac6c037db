using UnityEngine;

public static class Vector3Ext {

	/// <summary>
	/// Rotates vector by angle around the Y axis through pivot
	/// </summary>
	static public Vector3 RotateAround(this Vector3 v, Vector3 pivot, float angle)
	{
		// Rotation around Y axis
		// x' = x*cos(theta) + z*sin(theta)
		// z' = -x*sin(theta) + z*cos(theta)
		Quaternion q  = Quaternion.AngleAxis(angle, Vector3.up);
		return pivot + q * (v - pivot);
	}
}
