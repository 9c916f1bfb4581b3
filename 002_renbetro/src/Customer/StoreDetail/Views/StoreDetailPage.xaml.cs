/*
 * Code-behind for the store detail page. It reports screen views and departures to the analytics
 * singleton as the page appears and disappears, and closes itself by popping the modal stack. It
 * keeps two grids half as tall as they are wide, collapsing the second when nothing else is on
 * offer. Each handler passes its exceptions to Track.Exception, labelled with the page's string
 * form.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Maui.Graphics;
using renbetro.Base.ViewModels;
using renbetro.Base.Views;
using renbetro.Customer.StoreDetail.ViewModels;
using Real.AppAnalytics;
namespace renbetro.Customer.StoreDetail.Views;

public partial class StoreDetailPage : BaseContentPage<StoreDetailPageViewModel>
{
    public StoreDetailPage(StoreDetailPageViewModel viewModel) : base(viewModel)
    {
        InitializeComponent();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        // The screen view is reported only once a binding context is set, while OnDisappearing
        // reports the departure unconditionally.
        if (BindingContext == null)
		{
			return;
		}
    
        Real.AppAnalytics.Analytics.Instance.OnScreenView(this.GetType().Name);
    }

    protected override void OnDisappearing()
	{
		base.OnDisappearing();
		Analytics.Instance.OnNavigateFrom(this.GetType().Name);
	}
    
    public void OnCloseTapped(object sender, EventArgs e)
    {
        var methodName = $"{this}.OnCloseTapped";
        try
        {
            Analytics.Instance.OnNavigateTo("GoBack");
            Shell.Current.Navigation.PopModalAsync();
        }
        catch(Exception ex)
        {
            Track.Exception(methodName, ex);
        }
    }
    
    public void OnServicesGridPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        var methodName = $"{this}.OnOtherServicesPropertyChanged";
        try
        {
            var grid = sender as Grid;
            // Only width changes are acted on, so the height change this handler causes does not
            // loop back into it.
            if (grid == null || e.PropertyName != "Width")
            {
                return;
            }
            
            // Keeps a 2:1 width-to-height ratio, e.g. a width of 300 gives a height request of
            // 150.
            grid.HeightRequest = grid.Width / 2;
        }
        catch(Exception ex)
        {
            Track.Exception(methodName, ex);
        }
    }
    
    public void OnOtherServicesGridPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        var methodName = $"{this}.OnOtherServicesGridPropertyChanged";
        try
        {
            var viewModel = this.BindingContext;
            if (viewModel == null)
            {
                return;
            }
            
            var grid = sender as Grid;
            if (grid == null || e.PropertyName != "Width")
            {
                return;
            }

            if (viewModel.OtherPartnersAvailable || viewModel.OtherServicesAvailable)
            {
                grid.HeightRequest = grid.Width / 2;  
            }
            else
            {
                // With neither other partners nor other services available, the grid takes no
                // vertical space.
                grid.HeightRequest = 0;
            }
           
        }
        catch(Exception ex)
        {
            Track.Exception(methodName, ex);
        }
    }
}
