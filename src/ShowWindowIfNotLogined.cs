/*
 * Opens the social login window only when the player is not logged in, and the static flag stops
 * later instances from opening it again.
 */
using ObreDor;
using UnityEngine;
using ObreDor.Social;

public class ShowWindowIfNotLogined : MonoBehaviour
{
    public static bool showed;
    // Use this for initialization
    void Start()
    {
        var social = SocialNetworkManager.CurrentSocial;
        if (showed || social.IsLoggedIn) return;
        Windows.Show(WindowType.SocialNetworkLogin);
        showed = true;
    }
}
