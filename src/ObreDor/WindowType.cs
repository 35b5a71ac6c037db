/*
 * Lists the window kinds, from simple Ok dialogs to login, settings, tops, loading and invite
 * screens.
 */
namespace ObreDor
{
    public enum WindowType { Ok, OkCancel, SocialNetworkLogin, Settings, TopsWindow, Loading, InviteUsers }
}
