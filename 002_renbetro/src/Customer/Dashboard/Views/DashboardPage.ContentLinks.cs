using Microsoft.Maui.Controls;
using renbetro.Base.Views;
using renbetro.Customer.Dashboard.ViewModels;
using VelreVel.AppBackend.Model;

namespace renbetro.Customer.Dashboard.Views;

/// <summary>
/// DashboardPage
/// </summary>
public partial class DashboardPage : BaseContentPage<DashboardPageViewModel>
{
#if false // another app's handler (RealCart Merkzettel): kept, not built
    private void OnMerkzettelViewDeleteSwiped(RealCart.Maui.Merkzettel.Model.Merkzettel x)
    {
        ViewModel.RemoveMerkzettelelement(x);
    }
#endif

    /// <summary>
    /// Builds the additional content links of the current feed item and the close control.
    /// </summary>
    private View CreateContentLinksSection()
    {
        var contentLink2 = CreateContentLinkLabel(
            "CurrentContentFeedItem.ContentLink2Text",
            "CurrentContentFeedItem.ContentLink2Url");

        var contentLink3 = CreateContentLinkLabel(
            "CurrentContentFeedItem.ContentLink3Text",
            "CurrentContentFeedItem.ContentLink3Url");
        contentLink3.SetBinding(VisualElement.IsVisibleProperty, nameof(DashboardPageViewModel.IsContentLink3Visible));

        var contentLink4 = CreateContentLinkLabel(
            "CurrentContentFeedItem.ContentLink4Text",
            "CurrentContentFeedItem.ContentLink4Url");
        contentLink4.SetBinding(VisualElement.IsVisibleProperty, nameof(DashboardPageViewModel.IsContentLink4Visible));

        var closeButton = new Button();
        closeButton.SetBinding(Button.CommandProperty, nameof(DashboardPageViewModel.OnCloseTappedCommand));

        return new VerticalStackLayout
        {
            Children =
            {
                contentLink2,
                contentLink3,
                contentLink4,
                closeButton
            }
        };
    }

    private static Label CreateContentLinkLabel(string textPath, string urlPath)
    {
        var label = new Label();
        label.SetBinding(Label.TextProperty, textPath);

        var tapGesture = new TapGestureRecognizer();
        tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, nameof(DashboardPageViewModel.OnContentLinkTappedCommand));
        tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, urlPath);
        label.GestureRecognizers.Add(tapGesture);

        return label;
    }
}
