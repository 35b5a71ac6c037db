/*
 * Keeps the music volume in PlayerPrefs and shows it as the button image's opacity, switching
 * between 0.1 and muted through ToggleSound.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RoadCrossing
{
		public class RCGToggleSound : MonoBehaviour {
				public Transform soundObject;
				public string playerPref = "SoundVolume";
				internal float currentState = 0.1f;
				void Start ()
				{
						// Falls back to the music source's current volume when nothing is saved.
						currentState = PlayerPrefs.GetFloat (playerPref, IngameMusic.instance.source.volume);

						SetSound ();
				}
				void SetSound ()
				{
						PlayerPrefs.SetFloat (playerPref, currentState);
						
						Color color = GetComponent<Image> ().color;
						// Anything above 0.01 counts as sound on and shows at full opacity;
						// otherwise half.
						if (currentState > 0.01f) {
								color.a = 1f;
						} else {
								color.a = 0.5f;
						}
						GetComponent<Image> ().color = color;
						
						if (IngameMusic.instance != null) {
								IngameMusic.instance.source.volume = currentState;
						}
				}
				void ToggleSound ()
				{
						// Only an exact 0.1 counts as on, so any other stored volume toggles to
						// 0.1.
						if (currentState == 0.1f) {
								IngameMusic.instance.Pause ();
								currentState = 0f;
						} else {
								IngameMusic.instance.Play ();
								currentState = 0.1f;
						}
						SetSound ();
				}
				void StartSound ()
				{
						IngameMusic.instance.Toggle ();
				}
		}
}
