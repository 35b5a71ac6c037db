/*
 * Destroys its object once it lags distance units behind the camera on x.
 */
using UnityEngine;

public class RCGRemoveAfterDistance : MonoBehaviour {

	internal Transform thisTransform;
	internal Transform cameraObject;

	public float distance = 20f;

	void Start () {
		thisTransform = transform;
		cameraObject = GameObject.FindGameObjectWithTag ("MainCamera").transform;
	}

		void Update ()
		{
				// Camera x 50 and distance 20 remove it below x 30.
				if (thisTransform.position.x < cameraObject.position.x - distance) {
						Destroy (this.gameObject);
				}
		}
}
