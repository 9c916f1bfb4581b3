/*
 * Shows one FeedItem teaser and restyles it each time the binding context changes. The image is
 * reloaded first. Then the title font family and size are chosen, the share button gets a title,
 * text, subject and reference, and the title, text and annotation labels are colored from
 * application resources. If the context is not a FeedItem, everything after the resource lookups
 * is skipped and the labels keep their earlier styling.
 */
using renbetro.Components.Views;
using VelreVel.AppBackend.Model;

namespace renbetro.Customer.Dashboard.Views;

public partial class FeedItemView : ContentView
{
    public FeedItemView()
    {
        InitializeComponent();
        // Both image views start on the error placeholder, so something is shown before any URL is
        // bound.
        FeedItemImageView1.Source = ImageSource.FromFile("placeholder_error.png");
        FeedItemImageView2.Source = ImageSource.FromFile("placeholder_error.png");
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        // Runs before the FeedItem check because UpdateImageSource does its own cast and its own
        // null check.
        UpdateImageSource();

        // TryGetValue leaves the out value null when a key is missing. PrimaryColor and
        // PaybackBlue in the switch below are read with the indexer instead.
        Application.Current.Resources.TryGetValue("WhiteColor", out var whiteFontColor);
        Application.Current.Resources.TryGetValue("TeaserDarkFontColor", out var blackFontColor);
        Application.Current.Resources.TryGetValue("PaybackBlue", out var paybackColor);

        var feedItem = BindingContext as FeedItem;
        if (feedItem == null)
            return;

        if (!string.IsNullOrEmpty(feedItem.FeedItemTitle))
        {
            // Any font not listed falls back to ProBold.
            FeedItemTitleLabel.FontFamily = feedItem.FeedItemTitleFont switch
            {
                TeaserFont.Inter => "ProBold",
                TeaserFont.Payback => "PaybackRegular",
                TeaserFont.Verveine => "SignPainter",
                _ => "ProBold",
            };

            // The scaled font gets 1.5 times the enum size, for example large (30) becomes 45.
            if (feedItem.FeedItemTitleFont == TeaserFont.Verveine)
                FeedItemTitleLabel.FontSize = (int)feedItem.FeedItemTitleSize * 1.5;
            else
                FeedItemTitleLabel.FontSize = (int)feedItem.FeedItemTitleSize;

            ShareTeaserButton.Title = feedItem.FeedItemTitle;
            // Joins the title, text and annotation, each on its own line, then the app link. A
            // null text or annotation leaves an empty line.
            ShareTeaserButton.Text = $"{feedItem.FeedItemTitle}{Environment.NewLine}{feedItem.FeedItemText}{Environment.NewLine}{feedItem.FeedItemAnnotation}{Environment.NewLine}https://onelink.to/YOUR_APP_LINK_ID";
            ShareTeaserButton.Subject = feedItem.FeedItemTitle;
            ShareTeaserButton.Reference = feedItem.Id;
        }
        else if (!string.IsNullOrEmpty(feedItem.FeedItemText))
        {
            ShareTeaserButton.Title = feedItem.FeedItemText;
            ShareTeaserButton.Text = $"{(feedItem.FeedItemText)}{Environment.NewLine}https://onelink.to/YOUR_APP_LINK_ID";
            ShareTeaserButton.Subject = feedItem.FeedItemText;
            ShareTeaserButton.Reference = feedItem.Id;
        }

        // One color is applied to all three labels, and white is the fallback.
        switch (feedItem.FeedItemFontColor)
        {
            case TeaserFontColor.Light:
                FeedItemTitleLabel.TextColor = (Color)whiteFontColor;
                FeedItemTextLabel.TextColor = (Color)whiteFontColor;
                FeedItemAnnotationLabel.TextColor = (Color)whiteFontColor;
                break;
            case TeaserFontColor.Dark:
                FeedItemTitleLabel.TextColor = (Color)blackFontColor;
                FeedItemTextLabel.TextColor = (Color)blackFontColor;
                FeedItemAnnotationLabel.TextColor = (Color)blackFontColor;
                break;
            case TeaserFontColor.Brand:
                FeedItemTitleLabel.TextColor = (Color)Application.Current.Resources["PrimaryColor"];
                FeedItemTextLabel.TextColor = (Color)Application.Current.Resources["PrimaryColor"];
                FeedItemAnnotationLabel.TextColor = (Color)Application.Current.Resources["PrimaryColor"];
                break;
            case TeaserFontColor.Payback:
                FeedItemTitleLabel.TextColor = (Color)Application.Current.Resources["PaybackBlue"];
                FeedItemTextLabel.TextColor = (Color)Application.Current.Resources["PaybackBlue"];
                FeedItemAnnotationLabel.TextColor = (Color)Application.Current.Resources["PaybackBlue"];
                break;
            default:
                FeedItemTitleLabel.TextColor = (Color)whiteFontColor;
                FeedItemTextLabel.TextColor = (Color)whiteFontColor;
                FeedItemAnnotationLabel.TextColor = (Color)whiteFontColor;
                break;
        }

        // This runs after the switch, so only the title takes paybackColor, while the text and
        // annotation keep the color chosen above.
        if (feedItem.FeedItemTitleFont == TeaserFont.Payback)
        {
            FeedItemTitleLabel.TextColor = (Color)paybackColor;
        }
    }

    /// <summary>
    /// Public so the image can be reloaded for the current binding context. It returns without
    /// changes when that context is not a FeedItem.
    /// </summary>
    public void UpdateImageSource()
    {
        var feedItem = BindingContext as FeedItem;
        if (feedItem == null)
            return;

        // With an Id but no URL, the error placeholder is shown. With both, the URL is loaded.
        // With no Id, the image sources are left as they were and only the height changes.
        if (string.IsNullOrEmpty(feedItem.FeedItemImageUrl) && !string.IsNullOrEmpty(feedItem.Id))
        {
            FeedItemImageView1.Source = ImageSource.FromFile("placeholder_error.png");
            FeedItemImageView2.Source = ImageSource.FromFile("placeholder_error.png");
        }
        else if (!string.IsNullOrEmpty(feedItem.Id))
        {
            string imageUrl = feedItem.FeedItemImageUrl;
            if (imageUrl.StartsWith("http://"))
            {
                imageUrl = imageUrl.Replace("http://", "https://");
            }
            // new Uri throws UriFormatException for a malformed or relative string. The cache
            // stays valid for five days, and one source object feeds both views.
            var urlImageSource = new UriImageSource { Uri = new Uri(imageUrl), CachingEnabled = true, CacheValidity = new TimeSpan(5, 0, 0, 0) };
            FeedItemImageView1.Source = urlImageSource;
            FeedItemImageView2.Source = urlImageSource;
        }
        else
        {
            // A teaser without an Id is held at a fixed height of 160.
            this.HeightRequest = 160;
        }
    }
}
