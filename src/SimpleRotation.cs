/*
 * Rotates its object each frame by axis degrees per second.
 */
using UnityEngine;

public class SimpleRotation : MonoBehaviour {

	public Vector3 axis;

	void Update () {
		transform.Rotate (axis * Time.deltaTime);
	}
}
