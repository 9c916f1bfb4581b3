/*
 * Holds a notice's header and text, tied to an app and a platform.
 */
namespace VelreVel.AppBackend.Model;

public class AppNoticeModel
{
    public string? AppId { get; set; }

    public string? NoticeHeader { get; set; }

    public string? NoticeInfo { get; set; }

    public string? Platform { get; set; }
}
