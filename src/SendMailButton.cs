/*
 * Opens the mail client with a prefilled support message: ClickHandler gathers device, user and
 * build details into localized text, and SendMail turns it into a mailto link.
 */
using UnityEngine;

public class SendMailButton : MonoBehaviour
{

    public void OnClick()
    {
        ClickHandler();
    }

    public static void ClickHandler()
    {
        var operatingSistem = SystemInfo.operatingSystem;

        var device = SystemInfo.deviceModel;

        var uid = PlayerInfo.UID;

        var version = CurrentBundle.version;

        var subject = Localization.Get("EmailSubjectKey");

        var body = Localization.Get("EmailBodyKey1");
        // The template's placeholders {0} to {3} receive UID, version, device and OS in that
        // order.
        body = string.Format(body, uid, version, device, operatingSistem);

        var part2 = Localization.Get("EmailBodyKey2");

        SendMail("support@game.example", subject, body + part2);
    }

    /// <summary>
    /// This sends an email to the specified recipient.
    /// </summary>
    /// <param name="email">Email.</param>
    /// <param name="subject">Subject.</param>
    /// <param name="body">Body.</param>
    public static void SendMail(string email, string subject, string body)
    {
        var mailto = "mailto:" + email + "?subject=" + WWW.EscapeURL(subject) + "&body=" + WWW.EscapeURL(body);
        // EscapeURL writes spaces as plus signs, which mailto readers keep literally, so they
        // become %20.
        mailto = mailto.Replace("+", "%20");
        Application.OpenURL(mailto);
    }
}
