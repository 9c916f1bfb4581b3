/*
 * Sets up the customer dashboard page, whose ViewModel type is supplied to BaseContentPage. The
 * constructor loads the XAML layout, then adjusts a base-page flag, then paints the background
 * from an app resource color.
 */
using AppBackend.Maui.Services._Settings;
using Android.Content.Res;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Mvvm.Messaging;
using EventBus.AppEvents.ChangingTabEvent;
using EventBus.AppEvents.PickedSubCategoryEvent;
using renbetro.Base.Providers;
using renbetro.Base.Views;
using renbetro.Controls;
using renbetro.Customer.Base.Managers;
using renbetro.Customer.Base.Views;
using renbetro.Customer.Cart.ViewModels;
using renbetro.Customer.Cart.Views;
using renbetro.Customer.Catalog.Product.ViewModels;
using renbetro.Customer.Dashboard.ViewModels;
using renbetro.Customer.MainBase.Popups;
using renbetro.Customer.Menu.ViewModels;
using renbetro.Customer.Menu.Views;
using renbetro.Customer.WishList.ViewModels;
using renbetro.Customer.WishList.Views;
using renbetro.Extensions;
using Microsoft.Extensions.DependencyInjection;
using Shiny;
using Application = Microsoft.Maui.Controls.Application;
using Task = System.Threading.Tasks.Task;

namespace renbetro.Customer.Dashboard.Views;

[XamlFilePath("Customer/Dashboard/Views/DashboardPage.xaml")]
public partial class DashboardPage : BaseContentPage<DashboardPageViewModel>
{
	public DashboardPage()
	{
		// Runs first so the elements declared in the XAML exist before the properties below are
		// set.
		InitializeComponent();

		this.DisableBackButtonOnTab = false;

		// Without a current Application there are no app resources to read, so the page keeps its
		// default background. Otherwise the "DashboardPageBg" color is converted to hex and
		// rebuilt with FromArgb as a solid brush.
		if (Application.Current != null)
			this.Background = new SolidColorBrush(Color.FromArgb(Application.Current.ResolveResource<Color>("DashboardPageBg")
				.ToHex()));
	}
}
