/*
 * Clicking logs the player out of the currently selected social network.
 */
using UnityEngine;

namespace ObreDor.Social
{
	public class SocialNetworkLogoutButton : MonoBehaviour
	{
		public void OnClick()
		{
			SocialNetworkManager.CurrentSocial.LogOut();
		}
	}
}
