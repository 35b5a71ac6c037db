namespace ObreDor
{
    using UnityEngine;

    /// <summary>
    /// The type of Window.Settings.animationTweener; nothing calls it yet.
    /// </summary>
    public class Tweener : MonoBehaviour
    {
    }
}
