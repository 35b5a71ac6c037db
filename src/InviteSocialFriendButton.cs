/*
 * Invite button of one friend row: Init stores the friend, and a click asks the current network to
 * invite them. The button is hidden only if the invite succeeded and its object was not destroyed
 * before the answer.
 */
using ObreDor.Social;
using UnityEngine;

public class InviteSocialFriendButton : MonoBehaviour
{
    private SocialPlayer player;

    public void Init(SocialPlayer player)
    {
        this.player = player;
    }

    public void OnClick()
    {
        SocialNetworkManager.CurrentSocial.InviteFriend(player, invited =>
        {
            if (invited && gameObject != null)
            {
                gameObject.SetActive(false);
            }
        });
    }
}
