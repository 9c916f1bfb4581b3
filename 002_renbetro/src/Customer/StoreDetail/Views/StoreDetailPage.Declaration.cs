using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Core.Platform;
using CommunityToolkit.Maui.Extensions;
using CommunityToolkit.Maui.Layouts;
using renbetro.Base;
using renbetro.Base.Views;
using renbetro.Customer.StoreDetail.Views;
using renbetro.Resources;
using renbetro.Resources.Styles;
using renbetro.Customer.StoreDetail.ViewModels;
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
