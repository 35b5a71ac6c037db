/*
 * Clicking asks the currently selected social network to log in.
 */
using ObreDor.Social;
using UnityEngine;

public class ButtonSocialLogin : MonoBehaviour
{
    //Log in
    private void OnClick()
    {
        SocialNetworkManager.CurrentSocial.Login();
    }
}
