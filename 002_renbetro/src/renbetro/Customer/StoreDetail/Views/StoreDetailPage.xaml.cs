using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Core.Platform;
using CommunityToolkit.Maui.Extensions;
using CommunityToolkit.Maui.Layouts;
using renbetro.AppBackend.Customer.DailyNotes.ResponseModels;
using renbetro.AppBackend.Customer.ExternalApis;
using renbetro.AppBackend.Customer.HomePage.ResponseModels;
using renbetro.AppBackend.Shared;
using renbetro.Base;
using renbetro.Base.Views;
using renbetro.Chat.Views;
using renbetro.Customer.StoreDetail.Views;
using renbetro.Customer.StoreDetailAllReviews.Views;
using renbetro.Customer.StoreDetailPartnerInformation.Views;
using renbetro.CustomerStoreFilter.Views;
using renbetro.CustomerTabbedPage;
using renbetro.QrCodeGeneration.Views;
using renbetro.QrScanner.Views;
using renbetro.Resources;
using renbetro.Resources.Styles;
using renbetro.RibbonMenu.Views;
using renbetro.Customer.StoreDetail.ViewModels;
using renbetro.TapToVipCode;
using renbetro.Views.AddDailyChallenge;
using renbetro.Views.StoreCheckIn;
using Microsoft.Maui;
using Microsoft.Maui.Controls.Xaml;
using Sentry;

namespace renbetro.Customer.StoreDetail.Views
{
    [XamlFilePath("Customer/StoreDetail/Views/StoreDetailPage.xaml")]
    public partial class StoreDetailPage
        : BaseContentPage<StoreDetailPageViewModel>
    {
    }
}
