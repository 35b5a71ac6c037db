/*
 * Names a score table and the field that stores a user id.
 */
namespace ObreDor.Constants
{
	public static class ParseConstants
	{
		public const string SCORES_TABLE = "GameScore";
		public const string USER_ID = "userId";
	}
}
