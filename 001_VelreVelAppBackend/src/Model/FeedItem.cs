/*
 * Describes one feed entry. It holds the list teaser (layout, image, title, text and font
 * styling), its visibility window and weight, and the stores it targets. It also holds detail
 * content: title and body images, two texts, and up to four text-and-link pairs.
 */
namespace VelreVel.AppBackend.Model;

public class FeedItem
{
    public string? Id { get; set; }

    public FeedItemLayoutVariant ItemLayout { get; set; }

    public string? FeedItemImageUrl { get; set; }

    public string? FeedItemTitle { get; set; }

    public string? FeedItemText { get; set; }

    public string? FeedItemAnnotation { get; set; }

    public FeedItemType FeedItemType { get; set; }

    public int Weight { get; set; }

    public bool IsPreview { get; set; }

    public DateTime VisibleFrom { get; set; }

    public DateTime VisibleTill { get; set; }

    /// <summary>
    /// It has no initializer, so it stays null when nothing assigns it.
    /// </summary>
    public List<string> Stores { get; set; }

    public string? LinkUrl{ get; set; }

    public FeedContentLayoutVariant ContentLayout { get; set; }

    public string? ContentTitleImageUrl{ get; set; }

    public string? ContentFirstText{ get; set; }

    public string? ContentBodyImageUrl{ get; set; }

    public string? ContentSecondText{ get; set; }

    /// <summary>
    /// The four link slots are separate properties, and an unused slot stays null.
    /// </summary>
    public string? ContentLink1Text{ get; set; }

    public string? ContentLink1Url{ get; set; }

    public string? ContentLink2Text{ get; set; }

    public string? ContentLink2Url{ get; set; }

    public string? ContentLink3Text{ get; set; }

    public string? ContentLink3Url{ get; set; }

    public string? ContentLink4Text{ get; set; }

    public string? ContentLink4Url{ get; set; }

    public TeaserFont FeedItemTitleFont { get; set; }

    public TeaserFontSize FeedItemTitleSize { get; set; }

    public TeaserFontColor FeedItemFontColor { get; set; }
}
