/*
 * Holds the name of the loading scene as a string constant.
 */
namespace ObreDor.Constants
{
	public static class Scenes
	{
		public const string LOADING = "Loading";
	}
}
