using UnityEngine;

public class RateMeShower : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Runs once, when this object first becomes active.
        RateMeController.StartShow();
	}
}
