/*
 * Describes one advertisement: where and in which app it appears, its image, link, text and
 * validity window, and the layout, font, size and colour enums that style its title.
 */
namespace VelreVel.AppBackend.Model;

public class AdvertisementModel
{
    public string? Id { get; set; }

    public string? Position { get; set; }

    public string? AppId { get; set; }

    public string? ImageUrl { get; set; }

    public FeedItemType FeedItemType { get; set; }

    public string? Link { get; set; }

    /// <summary>
    /// ValidFrom and ValidTill are not checked against each other here.
    /// </summary>
    public DateTime ValidFrom { get; set; }

    public DateTime ValidTill { get; set; }

    public string? Title { get; set; }

    public string? Text { get; set; }

    public string? Annotation { get; set; }

    public FeedItemLayoutVariant Layout { get; set; }

    public TeaserFont TitleFont { get; set; }

    public TeaserFontSize TitleSize { get; set; }

    public TeaserFontColor FontColor { get; set; }
}
