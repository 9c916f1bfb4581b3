/*
 * Shows a single image whose address arrives as the URL-encoded "image" navigation query
 * parameter, and reports when the page appears and disappears to analytics under the page type's
 * name.
 */
using renbetro.Base.Views;
using System.Web;

namespace renbetro.Customer.ImageGallery.Views;

[QueryProperty(nameof(Image), "image")]
public partial class ImageGalleryPage : BaseContentPage
{
    public ImageGalleryPage() : base(null)
    {
        var mn = $"{this}.ctor";
        try
        {
            BindingContext = this;
            InitializeComponent();
        }
        catch (Exception ex)
        {
            Track.Exception(mn, ex);
        }
    }

    private string _image;
    public string Image
    {
        get => _image;
        set
        {
            _image = value;
            // The query value is URL-decoded before it is parsed as an absolute URI and loaded
            // into the image control.
            ImageControl.Source = ImageSource.FromUri(new Uri(HttpUtility.UrlDecode(value)));
        }
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        Real.AppAnalytics.Analytics.Instance.OnScreenView(GetType().Name);
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        Real.AppAnalytics.Analytics.Instance.OnNavigateFrom(GetType().Name);
    }
}
