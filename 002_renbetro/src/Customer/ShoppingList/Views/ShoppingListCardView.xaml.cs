/*
 * A card that sizes itself from the screen width and, when tapped, either asks for a new shopping
 * list or opens the tapped one. The tap handler reads the overview page's view model from the
 * parent's binding context and the list from the card's own binding context.
 */
namespace renbetro.Customer.ShoppingList.Views;

public partial class ShoppingListCardView : ContentView
{
    // MARK: constructor
    public ShoppingListCardView()
    {
        InitializeComponent();
        
        this.Initialize();
    }

	// MARK: action
	void Initialize()
	{
		var tag = $"{this}.Initialize";

		// Height is half the display width in device-independent units minus 16; for example, 1080
		// pixels at density 3 gives 1080/3/2 - 16 = 164.
		try
		{
			// card size
			this.ShoppingListCardViewFrame.HeightRequest = DeviceDisplay.MainDisplayInfo.Width/DeviceDisplay.MainDisplayInfo.Density/2 - 2.0f*8;
		}
		catch (Exception exception)
		{
			Track.Exception(tag, exception);
		}
	}

    public async void OnShoppingListCardTapped(object sender, EventArgs e)
    {
		var tag = $"{this}.OnShoppingListCardTapped";

		try
		{
			var shoppingListOverviewPageViewModel = this.Parent.BindingContext as renbetro.Customer.ShoppingList.ViewModels.ShoppingListOverviewPageViewModel;
			if (shoppingListOverviewPageViewModel is null)
			{
				return;
			}

			// Ignores taps while a list creation is still in progress.
			if (shoppingListOverviewPageViewModel.CreateShoppingListIsRunning)
			{
				return;
			}

			var shoppingListModel = this.BindingContext as renbetro.Services.ShoppingList.Models.ShoppingListModel;
			if (shoppingListModel is null)
			{
				return;
			}

			// The last item acts as the "create new list" card; the flag is set before publishing
			// so further taps return early.
			if (shoppingListModel.IsLastItem)
			{
				shoppingListOverviewPageViewModel.CreateShoppingListIsRunning = true;
				EventBus.Maui.MessageBus.Instance.Publish(new renbetro.Events.CreateShoppingListEvent(true));

				return;
			}

			await Shell.Current.Navigation.PushAsync(new renbetro.Customer.ShoppingList.Views.ShoppingListPage(shoppingListModel, CommunityToolkit.Mvvm.DependencyInjection.Ioc.Default.GetService<renbetro.Customer.ShoppingList.ViewModels.ShoppingListPageViewModel>()));
		}
		catch(Exception exception)
		{
			Track.Exception(tag, exception);
		}
    }

}	// class ShoppingListCardView
