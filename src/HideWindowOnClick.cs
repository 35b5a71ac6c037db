/*
 * Click handler that hides the Window component on its own GameObject.
 */
using UnityEngine;

public class HideWindowOnClick : MonoBehaviour {

	public void OnClick()
	{
		Hide (gameObject);
	}

	public static void Hide (GameObject gameObject)
	{
		Window window = gameObject.GetComponent<Window>();
		window.Hide ();
	}
}
