/*
 * Holds one constant key string for a stored preference value.
 */
namespace ObreDor.Constants
{
	public static class Prefs 
	{
		public const string PARSE_FIRST_TIME_LOGIN = "PARSE_FIRST_TIME";
	}
}
