/*
 * Opens the window type picked in the inspector each time OnClick runs, creating a new instance on
 * every call.
 */
namespace ObreDor
{
    using UnityEngine;

    public class ShowWindowOnClick : MonoBehaviour
    {
        #region Public API

        public WindowType window;

        #endregion

        public void OnClick()
        {
            Windows.Show(window);
        }
    }
}
