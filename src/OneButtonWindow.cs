using UnityEngine;
using UnityEngine.UI;

public class OneButtonWindow : MonoBehaviour
{
    public Text title;
    public Text text;
    public RawImage icon;

    /// <summary>
    /// Opens the Ok window with these labels. A null icon is hidden.
    /// </summary>
    public static Window Show(string title, string text, Texture icon)
    {
        var window = ObreDor.Windows.Show(ObreDor.WindowType.Ok);
        var content = window.GetComponent<OneButtonWindow>();
        content.title.text = title;
        content.text.text = text;
        content.icon.texture = icon;
        content.icon.enabled = icon != null;
        return window;
    }
}
