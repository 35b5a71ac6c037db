using UnityEngine;

namespace RoadCrossing
{
	public class RCGGameController : MonoBehaviour
	{
		public Transform gameCanvas;
		public GameObject playerObject;

		/// <summary>
		/// Puts the player back into play after a revive by activating it.
		/// </summary>
		public void RespawnRevive()
		{
			playerObject.SetActive(true);
		}
	}
}
