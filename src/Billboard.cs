/*
 * Turns the object after other updates each frame so that it faces a camera, either by turning
 * toward it or by copying its rotation, and falls back to the main camera when none is assigned.
 */
using UnityEngine;

public class Billboard : MonoBehaviourExt
    {
        public bool lookAt;
        public Transform cam;
        // Use this for initialization
        private void Start () {
            if (cam == null)
            {
                cam = Camera.main.transform;
            }
            
        }
	
        // Update is called once per frame
        void LateUpdate () {
            if (cam == null) return;

            if (lookAt)
            {
                Vector3 currEuler = transform.eulerAngles;
                transform.LookAt(cam);

                // Only the yaw from LookAt is kept; pitch and roll are restored so the object
                // stays upright.
                transform.eulerAngles = new Vector3(currEuler.x, transform.eulerAngles.y, currEuler.z);
            }
            else
            {
                transform.rotation = cam.rotation;
            }
        }
    }
