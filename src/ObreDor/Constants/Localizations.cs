/*
 * Holds two spreadsheet addresses that share one sheet gid: a published tab-separated export for
 * import, and an edit view to open.
 */
namespace ObreDor.Constants
{
	public static class Localizations
	{
		public const string IMPORT_URL = "https://docs.google.com/spreadsheets/d/YOUR_SPREADSHEET_ID/pub?gid=33381910&single=true&output=tsv";
		public const string OPEN_URL = "https://docs.google.com/spreadsheets/d/YOUR_SPREADSHEET_ID/edit#gid=33381910";
	}
}
