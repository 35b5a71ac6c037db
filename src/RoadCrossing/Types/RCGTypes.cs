/*
 * Serializable data records for lanes, dropped objects, powerups, shop items and touch actions,
 * holding prefabs, chances, durations, costs, and function names paired with parameters.
 */
using UnityEngine;

namespace RoadCrossing.Types{
	[System.Serializable]
	public class Lane{
		public Transform laneObject;
		public int laneChance = 1;
		public float laneWidth = 1f;
		public float itemChance = 1f;
	}
	[System.Serializable]
	public class ObjectDrop{
		public Transform droppedObject;
		public int dropChance = 1;
	}
	[System.Serializable]
	public class Powerup{
		public Transform icon;

		/// <summary>
		/// Each start and end pair holds a function name and a float argument; the defaults pair
		/// SetScoreMultiplier with 2 for start and 1 for end.
		/// </summary>
		public string startFunctionA = "SetScoreMultiplier";
		public float startParamaterA = 2f;

		public string startFunctionB = "SetScoreMultiplier";
		public float startParamaterB = 2f;

		public float duration = 10f;
		internal float durationMax;

		public string endFunctionA = "SetScoreMultiplier";
		public float endParamaterA = 1f;
		
		public string endFunctionB = "SetScoreMultiplier";
		public float endParamaterB = 1f;
	}

	[System.Serializable]
	public class ShopItem{
		public Transform itemButton;
		public int lockState = 0;
		public int costToUnlock = 100;
		public string playerPrefsName = "FroggyUnlock";
	}

	[System.Serializable]
	public class TouchFunction{
		/// <summary>
		/// By default names CancelMove with parameter 0, aimed at objects tagged Player.
		/// </summary>
		public string functionName = "CancelMove";
		public float functionParameter = 0f;
		public string targetTag = "Player";
	}

}
