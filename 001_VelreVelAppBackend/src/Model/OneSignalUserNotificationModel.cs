/*
 * Lists player ids, with an app id and a template id, for a notification.
 */
namespace VelreVel.AppBackend.Model;

public class OneSignalUserNotificationModel
{
    public List<string> PlayerIds { get; set; }

    public string OneSignalAppId { get; set; }

    public string TemplateId { get; set; }
}
