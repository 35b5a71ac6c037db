using UnityEngine;

/// <summary>
/// Component to disable events without locking the input.
/// </summary>
public class NoEvents : MonoBehaviour{


	public void OnClick()
	{
		Debug.Log("No event OnClick");
	}
	
}
