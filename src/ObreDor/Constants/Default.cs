/*
 * Holds compile-time defaults: a boolean flag, an integer amount of 100 and a game link.
 */
using System;

namespace ObreDor.Constants
{
	public static class Default
	{
		public const Boolean HDAndroid = false;
		public const int ADD_MONEY_LOGIN = 100;
        public const string GAME_URL = "https://bnc.lt/trafficnation";
	}
}
