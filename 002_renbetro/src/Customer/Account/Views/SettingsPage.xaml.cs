/*
 * Code-behind for a settings page that styles the status bar and, in onboarding mode, adds a
 * theme-based background and a Next toolbar item that pushes the onboarding page. Page lifecycle
 * is forwarded to the view model: appearing calls its OnAppearing, and disappearing unsubscribes
 * its events and reports the navigation to analytics. The two switch handlers check view-model
 * flags to ignore toggles raised during initialization, then pass the current state to the view
 * model. Tap handlers show alerts built from app resources or open the system settings. Each
 * handler catches exceptions and reports them through Track with a tag made from the page and
 * method name.
 */
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using renbetro.Base;
using renbetro.Base.Views;
using renbetro.Customer.Account.ViewModels;
using renbetro.Features.OnBoarding.ViewModels;
using renbetro.Features.OnBoarding.Views;
using Microsoft.Maui.Graphics;
using Real.AppAnalytics;
using Application = Microsoft.Maui.Controls.Application;
using System.Runtime.CompilerServices;

namespace renbetro.Customer.Account.Views;

[XamlFilePath("Customer/Account/Views/SettingsPage.xaml")]
public partial class SettingsPage : BaseContentPage<SettingsPageViewModel>
{
    /// <summary>
    /// Set only by the two-argument constructor, and read only there to decide whether the
    /// onboarding styling and toolbar item are added.
    /// </summary>
    private bool _isOnboarding;

    public SettingsPage(SettingsPageViewModel viewModel) : base(viewModel)
    {
        InitializeComponent();

        #region TOOLBAR BEHAVIOR

        Behaviors.Add(new StatusBarBehavior
        {
            StatusBarColor = Color.FromArgb("#E65028"),
            StatusBarStyle = StatusBarStyle.LightContent
        });

        #endregion
    }

    /// <summary>
    /// Chains to the one-argument constructor, so InitializeComponent and the status bar behavior
    /// run before the onboarding setup.
    /// </summary>
    public SettingsPage(SettingsPageViewModel viewModel, bool isOnboarding) : this(viewModel)
    {
        _isOnboarding = isOnboarding;

        if (_isOnboarding)
        {
            // The background is chosen once, from the theme requested when the page is built; a
            // later theme change does not update it.
            if (Application.Current!.RequestedTheme == AppTheme.Light)
                BackgroundColor = Color.FromArgb("#F2F2F2");
            else
                BackgroundColor = Color.FromArgb("#121212");

            ToolbarItems.Add(new ToolbarItem(
                (string)Application.Current!.Resources["ViewsSettingsPageToolbarItemNext"],
                null, () =>
                {
                    // The push runs through the page's dispatcher, and the cast requires
                    // Application.Current.MainPage to be a NavigationPage.
                    Dispatcher.Dispatch(() =>
                    {
                        ((NavigationPage)Application.Current?.MainPage)!.Navigation.PushAsync(
                            new OnBoardingPage(Ioc.Default.GetService<OnBoardingPageViewModel>(), true));
                    });
                }, ToolbarItemOrder.Default, 0));
        }
    }

    protected override void OnAppearing()
    {
        // The tag is this page's ToString plus the method name, and labels the warnings and
        // exceptions sent to Track.
        var TAG = this + ".OnAppearing";

        try
        {
            base.OnAppearing();
            
            var vm = BindingContext;

            if (vm == null)
            {
                // A missing BindingContext is logged as a warning, and the view model's
                // OnAppearing is skipped.
                Track.Warning(TAG, $"vm is null");
                return;
            }
            
            vm.OnAppearing();
        }
        catch (Exception ex)
        {
            Track.Exception(TAG, ex);
        }
    }

    protected override void OnDisappearing()
    {
        var TAG = this + ".OnDisappearing";

        try
        {
            base.OnDisappearing();
            
            var vm = BindingContext;

            // With no BindingContext, neither the unsubscription nor the analytics navigation
            // report happens.
            if (vm == null)
                return;
            
            vm.UnsubscribeEvents();
            
            Analytics.Instance.OnNavigateFrom(GetType().Name, null);
        }
        catch (Exception ex)
        {
            Track.Exception(TAG, ex);
        }
    }

    public void OnNotificationSwitchSwitchToggled(object sender, EventArgs e)
    {
        var TAG = this + ".OnNotificationSwitchSwitchToggled";

        try
        {
            var vm = BindingContext;

            if (vm == null)
                return;

            // During initialization, the first toggle seen while IsReturning is set clears that
            // flag. Every toggle raised while IsInitializing is set returns without applying a
            // change.
            if (vm.IsInitializing && vm.IsReturning)
            {
                vm.IsReturning = false;
                return;
            }

            if (vm.IsInitializing)
                return;

            // The switch is bound to IsNotificationActive, so the value already holds the new
            // state; each branch passes it on and uses its own resource key for the toast text.
            if (vm.IsNotificationActive)
            {
                vm.ChangeNotificationActive(true);
                Toast.MakeText((string)Application.Current!.Resources["ViewsSettingsPageToastNotificationsDisabledText"], ToastDuration.Long);
            }
            else
            {
                vm.ChangeNotificationActive(false);
                Toast.MakeText((string)Application.Current!.Resources["ViewsSettingsPageToastNotificationsEnabledText"], ToastDuration.Long);
            }

            // Cleared only on the path that applied a change; the early returns above leave it as
            // it was.
            vm.IsSwitchToggling = false;
        }
        catch (Exception ex)
        {
            Track.Exception(TAG, ex);
        }
    }

    public void OnGeofenceSwitchSwitchToggled(object sender, EventArgs e)
    {
        var TAG = this + ".OnGeofenceSwitchSwitchToggled";

        try
        {
            var vm = BindingContext;

            if (vm == null)
                return;

            if (vm.IsInitializing && vm.IsReturning)
            {
                vm.IsReturning = false;
                return;
            }

            if (vm.IsInitializing)
                return;
            
            // Mirrors the notification handler: the new state is read from IsGeofenceActive and
            // passed on, with no toast.
            if (vm.IsGeofenceActive)
            {
                vm.ChangeGeofenceActive(true);
            }
            else
            {
                vm.ChangeGeofenceActive(false);
            }

            vm.IsSwitchToggling = false;
        }
        catch (Exception ex)
        {
            Track.Exception(TAG, ex);
        }
    }

    private void AboutOneSignal_Tapped(object sender, EventArgs e)
    {
        var TAG = this + ".AboutOneSignal_Tapped";

        try
        {
            // The title, message and button text are all looked up in
            // Application.Current.Resources by key, so the keys must exist there.
            DisplayAlert((string)Application.Current!.Resources["ViewsSettingsPageAboutNotificationsAlertTitle"],
                (string)Application.Current!.Resources["ViewsSettingsPageAboutNotificationsAlertMessage"],
                (string)Application.Current!.Resources["ViewsBaseDefaultOkButtonText"]);
        }
        catch (Exception ex)
        {
            Track.Exception(TAG, ex);
        }
    }

    private void AboutRadar_Tapped(object sender, EventArgs e)
    {
        var TAG = this + ".AboutRadar_Tapped";

        try
        {
            DisplayAlert((string)Application.Current!.Resources["ViewsSettingsPageAboutGeofenceAlertTitle"],
                (string)Application.Current!.Resources["ViewsSettingsPageAboutGeofenceAlertMessage"],
                (string)Application.Current!.Resources["ViewsBaseDefaultOkButtonText"]);
        }
        catch (Exception ex)
        {
            Track.Exception(TAG, ex);
        }
    }

    private void OpenSystemSettings_Tapped(object sender, EventArgs e)
    {
        var TAG = this + ".OpenSystemSettings_Tapped";

        try
        {
            // Opens the operating system's settings screen for this app through MAUI's AppInfo.
            AppInfo.ShowSettingsUI();
        }
        catch (Exception ex)
        {
            Track.Exception(TAG, ex);
        }
    }
}
