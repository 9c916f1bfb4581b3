using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls;
using renbetro.Base.Popup;
using renbetro.Base.Views;
using renbetro.Customer.Dashboard.ViewModels;
using renbetro.Utils;
using renbetro.ViewModels;
using SyvaTia.Customer.Dashboard.ViewModels;
using SyvaTia.Customer.Dashboard.Views;
using RealAppAnaytics.Maui;
using SkiaSharp;
using SkiaSharp.Views.Maui;
using Crowdin.Maui;
using RealAppAnaytics.Maui.AppAnalytics;
using RealAppAnaytics.Maui.AppAnalytics.Enums;
using VelreVel.AppBackend.Model;
using AppBackend;
using RealStoreInfo.Maui.Places.Views;
using RealStoreInfo.Maui.Value_Objects;
using ReaWeb.Maui.Views;
using RealCart.Maui.Archiv.ViewModels;
using RealCart.Maui.Archiv.Views;
using RealCart.Maui.Merkzettel.ViewModels;
using RealCart.Maui.Merkzettel.Views;
using RealCart.Maui.PrepaidCart;
using RealCart.Maui.PrepaidCart.ViewModels;
using reaCustomer.Base.Pages;
using RealCart.Maui.Cart.Views;
using RealCart.Maui.SearchPage.ViewModels;
using QualaLia.Maui;

namespace renbetro.Customer.Dashboard.Views;

/// <summary>
/// DashboardPage
/// </summary>
public partial class DashboardPage : BaseContentPage<DashboardPageViewModel>
{
    private void OnMerkzettelViewDeleteSwiped(RealCart.Maui.Merkzettel.Model.Merkzettel x)
    {
        ViewModel.RemoveMerkzettelelement(x);
    }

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
