/*
 * Picks one random colour from colorList at start and applies it to the materials of every
 * renderer on this object and its children.
 */
using UnityEngine;

namespace RoadCrossing
{
		public class RCGRandomizeColor : MonoBehaviour {
				public Color[] colorList;
		
				void Start ()
				{
						//RENDERER
						int colorIndex = Mathf.FloorToInt (Random.Range (0, colorList.Length));
			

						Component[] renderers = this.GetComponentsInChildren (typeof(Renderer));
						foreach (Renderer rendererObject in renderers) {
								rendererObject.renderer.material.color = colorList [colorIndex];
						}
				}
		}
}
