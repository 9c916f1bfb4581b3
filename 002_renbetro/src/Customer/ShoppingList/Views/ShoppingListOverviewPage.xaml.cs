    /*
     * Shows the shopping list overview page with a fixed status bar color and light status bar
     * content. Each time the page appears it clears the view model's create-running flag and
     * reports a screen view to analytics. Leaving the page reports navigation away, and the
     * hardware back button goes to the dashboard route instead of the default back navigation.
     */
    using System;
    using renbetro.Base.Views;
    using Real.AppAnalytics;

    namespace renbetro.Customer.ShoppingList.Views;

    public partial class ShoppingListOverviewPage : BaseContentPage<ViewModels.ShoppingListOverviewPageViewModel>
    {
        public ShoppingListOverviewPage(ViewModels.ShoppingListOverviewPageViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();

            Behaviors.Add(new CommunityToolkit.Maui.Behaviors.StatusBarBehavior
            {
                StatusBarColor = Microsoft.Maui.Graphics.Color.FromArgb("#E65028"),
                StatusBarStyle = CommunityToolkit.Maui.Core.StatusBarStyle.LightContent
            });
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // If the binding context is not this view model type, the flag reset and the
            // screen-view report are both skipped.
            if (BindingContext is not ViewModels.ShoppingListOverviewPageViewModel viewModel)
            {
                return;
            }

            // Cleared on every appearance, so a true value does not carry over when the page is
            // shown again.
            viewModel.CreateShoppingListIsRunning = false;

            // Track Screen View Analytics
            Analytics.Instance.OnScreenView(GetType().Name);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // Track Navigation From Analytics
            Analytics.Instance.OnNavigateFrom(GetType().Name);
        }

        protected override bool OnBackButtonPressed()
        {
            var methodName = $"{this}.OnBackButtonPressed";

            try
            {
                base.OnBackButtonPressed();
                Analytics.Instance.OnNavigateTo("DashboardPage");
                Shell.Current.GoToAsync("//DashboardPage");
                // Returning true marks the back press as handled, which stops the default back
                // navigation.
                return true;
            }
            catch (Exception ex)
            {
                Track.Exception(methodName, ex);
                // Returning false lets the platform's default back handling run after a failure.
                return false;
            }
        }
    }
