/*
 * On start, optionally plays a clip from audioList through the AudioSource on the object found by
 * audioSourceTag, choosing a random clip or one given by index.
 */
using UnityEngine;

namespace RoadCrossing
{
		public class RCGPlaySound : MonoBehaviour {
				public AudioClip[] audioList;
				public string audioSourceTag = "GameController";
				public bool playOnStart = true;
				void Start ()
				{
						if (playOnStart) {
								PlaySound ();
						}
				}
				void PlaySound ()
				{
						if (audioSourceTag != string.Empty && audioList.Length > 0) {
								// With 3 clips, a random value of 0.7 floors 2.1 to index 2.
								GameObject.FindGameObjectWithTag (audioSourceTag).audio.PlayOneShot (audioList [Mathf.FloorToInt (Random.value * audioList.Length)]);
						}
				}
				void PlaySound (int soundIndex)
				{
						if (audioSourceTag != string.Empty && audioList.Length > 0) {
								GameObject.FindGameObjectWithTag (audioSourceTag).audio.PlayOneShot (audioList [soundIndex]);
						}
				}
		}
}
