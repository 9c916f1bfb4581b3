/*
 * Carries the app, position, store and language keys for an advertisement request.
 */
namespace VelreVel.AppBackend.Model;

public class AdRequest
{
    public string AppId { get; set; } = default!;
    public string Position { get; set; } = default!;
    public string StoreBkz { get; set; } = default!;
    public string LangCode { get; set; } = default!;
}
