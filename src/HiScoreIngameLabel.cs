/*
 * Positions a high-score marker and fills its text labels and icons with one record.
 */
using UnityEngine;

public class HiScoreIngameLabel : MonoBehaviour {
	public UnityEngine.UI.Text[] texts;
	public UnityEngine.UI.RawImage[] icons;
	public void SetRecord(string name, int score, Texture image = null)
	{
		// A score of 10 puts the marker at x = 9, slightly above the ground.
		transform.position = new Vector3 (score-1, 0.05f, 0f);
		foreach (UnityEngine.UI.Text text in texts)
			text.text = name + " " + score.ToString ();
		foreach (UnityEngine.UI.RawImage icon in icons) {
			if(image != null)
			{
				icon.texture = image;
				icon.gameObject.SetActive(true);
			} else
				icon.gameObject.SetActive(false);
		}
	}
}
