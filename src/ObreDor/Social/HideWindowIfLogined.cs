/*
 * Hides the sibling Window once the player is logged in to the current social network, either
 * already at start or later. It follows network switches by moving its LoggedIn handler from the
 * old network to the new one.
 */
using UnityEngine;

namespace ObreDor.Social
{
	[RequireComponent(typeof(Window))]
	public class HideWindowIfLogined : MonoBehaviour
	{
		private ISocialNetwork socialNetwork;

		void Start()
		{
			SocialNetworkManager.SocialNetworkChanged += ChangedSocialNetwork;
			// Calling the handler directly fills socialNetwork before it is read on the next line.
			ChangedSocialNetwork();
			if (socialNetwork.IsLoggedIn) Hide();
		}

		void ChangedSocialNetwork()
		{
			if (socialNetwork != null)
			{
				socialNetwork.LoggedIn -= CurrentSocialOnLoggedIn;

			}
			socialNetwork = SocialNetworkManager.CurrentSocial;
			socialNetwork.LoggedIn += CurrentSocialOnLoggedIn;
		}

		void CurrentSocialOnLoggedIn(ISocialNetwork socialNetwork)
		{
			Hide();
		}

		void Hide()
		{
			GetComponent<Window>().Hide();
		}

		void OnDestroy()
		{
			if (socialNetwork != null)
			{
				socialNetwork.LoggedIn -= CurrentSocialOnLoggedIn;

			}
			socialNetwork = null;
			SocialNetworkManager.SocialNetworkChanged -= ChangedSocialNetwork;

		}
	}
}
