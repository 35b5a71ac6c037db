/*
 * Keeps at most one loading window and one error window open, holding them in static fields and
 * opening them through Windows.Show and OneButtonWindow.Show.
 */
namespace ObreDor
{
    public class LoadingWindow
    {
        static Window loadingWindow;
        static Window errorWindow;

        public static Window Show()
        {
            // Repeated calls return the loading window already open rather than stacking a second
            // one.
            if(loadingWindow != null) return loadingWindow;

            loadingWindow = Windows.Show(WindowType.Loading);
            return loadingWindow;
        }

        public static void Hide()
        {
            if(loadingWindow == null) return;
            loadingWindow.Hide();
            loadingWindow = null;
        }

        public static Window ShowError(string text = null)
        {
            // Showing an error closes the loading window first.
            Hide();
            if(errorWindow != null) HideError();

            if(text == null)
            {
                text = Localization.Get("ErrorDescKey");
            }

            errorWindow = OneButtonWindow.Show(Localization.Get("ErrorTitleKey"), text, null);
            return errorWindow;
        }

        public static void HideError()
        {
            if(errorWindow == null) return;
            errorWindow.Hide();
        }
    }
}
