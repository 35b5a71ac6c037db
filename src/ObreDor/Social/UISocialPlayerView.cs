/*
 * Shows the signed-in player's display name and avatar, and hides the widgets when logged out. It
 * listens to SocialNetworkManager for swaps of the active network, and to the active network for
 * log-in and log-out, refreshing the view on each event. The fetched name and texture are also
 * cached in static fields.
 */
using UnityEngine;
using ObreDor.Social;
using UnityEngine.UI;

namespace ObreDor.Social
{
    public class UISocialPlayerView : MonoBehaviour
    {
        public static UnityEngine.Texture mySocialPlayerIcon = null;
        public static string mySocialPlayerName = null;

        // set by prefab
        public RawImage myTexture = null;
        // set by prefab
        public Image backGround = null;

        // set by prefab
        public Text label = null;

        ISocialNetwork socialNetwork = null;


        void Start()
        {
            // listen for changes to social network
            SocialNetworkManager.SocialNetworkChanged += ChangedSocialNetwork;

            // handle current network
            ChangedSocialNetwork();

            UpdateView(SocialNetworkManager.CurrentSocial);
        }

        void UpdateView(ISocialNetwork socialNetwork)
        {
            if (socialNetwork.IsLoggedIn)
            {
                // show the things
                myTexture.enabled = true;
                label.enabled = true;
                backGround.enabled = true;

                // The fetch callbacks run later, so the name and texture arrive after the widgets
                // are already shown. An error result leaves the label and image unchanged.
                SocialNetworkManager.CurrentSocial.GetMe(result =>
                {
                    if (result.HasError)
                    {
                        return;
                    }
                    mySocialPlayerName = result.value.DisplayName;
                    label.text = result.value.DisplayName;

                    result.value.GetTexture(texture =>
                    {
						// The texture goes both to the static cache and to this view's RawImage.
						mySocialPlayerIcon = myTexture.texture = texture;
                    });
                }, false);

            }
            else
            {
                myTexture.enabled = false;
                label.enabled = false;
                backGround.enabled = false;
            }
        }

        /// <summary>
        /// Detaches from the previous network before attaching to the current one, so the old
        /// network's log events stop refreshing this view after a switch.
        /// </summary>
        void ChangedSocialNetwork()
        {
            // if previous net work
            if (socialNetwork != null)
            {
                // remove delegates
                socialNetwork.LoggedIn -= UpdateView;
                socialNetwork.LoggedOut -= UpdateView;
            }

            // update network to current
            socialNetwork = SocialNetworkManager.CurrentSocial;

            // listen for log events
            socialNetwork.LoggedIn += UpdateView;
            socialNetwork.LoggedOut += UpdateView;
        }

        void OnDestroy()
        {
            // Without these removals, the static SocialNetworkChanged event and the network's log
            // events would keep calling this destroyed component.
            if (socialNetwork != null)
            {
                socialNetwork.LoggedIn -= UpdateView;
                socialNetwork.LoggedOut -= UpdateView;
            }

            socialNetwork = null;
            SocialNetworkManager.SocialNetworkChanged -= ChangedSocialNetwork;
        }
    }
}
