/*
 * Public methods that open a URL, load a scene by name, or restart the current scene by reloading
 * it under its own name.
 */
using UnityEngine;

namespace RoadCrossing
{
		public class RCGLoadLevel : MonoBehaviour {

				public void LoadURL (string urlName)
				{
						Application.OpenURL (urlName);
				}
				public void LoadLevel (string levelName)
				{
						Application.LoadLevel (levelName);
				}
				public void RestartLevel ()
				{
						Application.LoadLevel (Application.loadedLevelName);
				}
		}
}
