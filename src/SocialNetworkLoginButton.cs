/*
 * Selects the configured social network and logs in, first initializing the network when needed
 * and then deferring login to its Initialized event.
 */
using ObreDor.Social;
using UnityEngine;

public class SocialNetworkLoginButton : MonoBehaviour
{
    public SocialNetworkEnum socialNetwork;

    public void OnClick()
    {
        SocialNetworkManager.ChooseSocialNetwork(socialNetwork);
        ISocialNetwork social = SocialNetworkManager.CurrentSocial;

        if (social.IsInitialized)
        {
            social.Login();
        }
        else
        {
            // Removing before adding keeps repeated clicks during initialization from queuing more
            // than one login.
            social.Initialized -= LoginOnInitialized;
            social.Initialized += LoginOnInitialized;
            social.Init();
        }
    }

    void LoginOnInitialized(ISocialNetwork network)
    {
        network.Initialized -= LoginOnInitialized;
        network.Login();
    }
}
