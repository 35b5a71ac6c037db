/*
 * Fills one invite row with a player's name, an invite button and an avatar that loads
 * asynchronously.
 */
using ObreDor.Social;
using UnityEngine;
using UnityEngine.UI;

public class SocialPlayerInviteItem : MonoBehaviour
{
    public Text PlayerNameLabel;
    public RawImage playersIcon;
    public Button InviteButton;
    public InviteSocialFriendButton inviteButton;

    public void Init(SocialPlayer player)
    {
        PlayerNameLabel.text = player.DisplayName;
        inviteButton.Init(player);
        player.GetTexture(texture =>
        {
            // The texture may arrive after the row is destroyed, and Unity's destroyed-object
            // equality check then skips the assignment.
            if (this != null && playersIcon != null)
            {
                playersIcon.texture = texture;
            }
        });
    }
}
