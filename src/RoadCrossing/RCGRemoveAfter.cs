/*
 * Counts removeAfter down by frame time and destroys its object once it reaches zero.
 */
using UnityEngine;

namespace RoadCrossing
{
		public class RCGRemoveAfter : MonoBehaviour {
				public float removeAfter = 1f;
				void Update ()
				{
						removeAfter -= Time.deltaTime;

						if (removeAfter <= 0) {
								Destroy (this.gameObject);
						}
				}
		}
}
