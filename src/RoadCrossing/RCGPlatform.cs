/*
 * Declares an empty component, so it adds no behaviour by itself.
 */
using UnityEngine;

namespace RoadCrossing
{
		public class RCGPlatform : MonoBehaviour {
		
		}
}
