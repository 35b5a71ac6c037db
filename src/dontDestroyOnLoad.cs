/*
 * Keeps this component's game object alive when a new scene loads.
 */
using UnityEngine;

public class dontDestroyOnLoad : MonoBehaviour
{
	void Awake() {
		DontDestroyOnLoad(this);
	}
}
