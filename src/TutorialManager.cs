/*
 * Shows the tutorial once: it pauses time, follows the player while fading its renderer, and
 * records completion in PlayerPrefs when nearly transparent.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour {

	public Transform playerObj;
	public MeshRenderer renderer;
	public GameObject canvas;
	private Color _color;
	void Awake()
	{
		// A stored TutorialShown above 0 disables this object before it shows anything.
		if (PlayerPrefs.GetInt ("TutorialShown", 0) > 0)
		{
			gameObject.SetActive(false);
		} else {
			canvas.SetActive(true);
			Time.timeScale = 0f;
			_color = renderer.material.color;
		}
	}
	void Update () {
		Vector3 pos = playerObj.transform.position;
		pos.y = 0.2f;
		transform.position = pos;
		_color.a -= Time.deltaTime/10f;
		renderer.material.color = _color;
		if (_color.a < 0.05f) 
		{
			gameObject.SetActive(false);
			PlayerPrefs.SetInt("TutorialShown",1);
		}
	}
}
