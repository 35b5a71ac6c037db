/*
 * Toggles its own GameObject by login state: with show set it is active only while logged in,
 * otherwise only while logged out. It subscribes to the login and logout events of the network
 * that is current at start and refreshes on each.
 */
using ObreDor.Social;
using UnityEngine;

//show if social network login -> configurate bool show (false)
public class ShowIfLoginedToSocialNetwork : MonoBehaviour
{
    public bool show;
    private ISocialNetwork socialNetwork;

    void Start()
    {
        Subscribe();
        UpdateView(SocialNetworkManager.CurrentSocial);
    }

    void UpdateView(ISocialNetwork social)
    {
        if (show)
        {
            gameObject.SetActive(social.IsLoggedIn);
        }
        else
        {
            gameObject.SetActive(!social.IsLoggedIn);
        }
    }

    void Subscribe()
    {
        socialNetwork = SocialNetworkManager.CurrentSocial;
        // One handler serves both events because it rereads IsLoggedIn instead of relying on which
        // event fired.
        socialNetwork.LoggedIn += UpdateView;
        socialNetwork.LoggedOut += UpdateView;
    }

    void OnDestroy()
    {
        if (socialNetwork != null)
        {
            socialNetwork.LoggedIn -= UpdateView;
            socialNetwork.LoggedOut -= UpdateView;
        }
        socialNetwork = null;
    }
}
