/*
 * Sets up the customer app shell. The constructor loads the XAML items, opens the second shell
 * item, takes its binding context from the service container and registers the image gallery
 * route. The flyout handlers close the flyout, log the destination to analytics and then navigate.
 * Exceptions in handlers are reported through Track.Exception.
 */
using System.Collections.Generic;
using System;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Networking;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.AndroidSpecific;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls.Xaml;
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.Extensions.Configuration;
using renbetro.Features.OnBoarding.Views;
using Real.AppAnalytics;
using renbetro.Customer.Shared.ViewModels;
namespace renbetro.Customer;

public partial class CustomerAppShell : Shell
{
    public Dictionary<string, Type> Routes { get; } = new Dictionary<string, Type>();
    public CustomerAppShell()
    {
        InitializeComponent();
        // Items[1] needs at least two shell items in the XAML; with fewer, the indexer throws.
        CurrentItem = Items[1];
        // If the view model is not registered, GetService returns null and the shell's bindings
        // have no source.
        this.BindingContext = Ioc.Default.GetService<CustomerAppShellViewModel>();
        Routing.RegisterRoute("ImageGalleryPage", typeof(global::renbetro.Customer.ImageGallery.Views.ImageGalleryPage));
    }
    public async void MyAccountClicked(object sender, EventArgs e)
    {
        var tag = this + ".MyAccountClicked";
        // As an async void handler, an uncaught exception here would not reach the caller, so the
        // whole body is wrapped.
        try
        {
            FlyoutIsPresented = false;
            Analytics.Instance.OnNavigateTo("SettingsPage");
            await Shell.Current.GoToAsync("SettingsPage");
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }
    public async void OnBoardingClicked(object sender, EventArgs e)
    {
        var tag = this + ".OnBoardingClicked";
        try
        {
            // Without internet access, it shows the offline alert and returns before the
            // store-change prompt.
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                Dispatcher.Dispatch(() => DisplayAlert((string)Application.Current.Resources["AppShellOfflineAlertTitle"], (string)Application.Current.Resources["AppShellOfflineAlertMessage"], (string)Application.Current.Resources["ViewsBaseDefaultOkButtonText"]));
                return;
            }
            // With accept and cancel texts, DisplayAlert yields true only when the change button
            // is tapped.
            var result = await DisplayAlert((string)Application.Current.Resources["AppShellChangeStorePromptTitle"], "", (string)Application.Current.Resources["AppShellChangeStorePromptAnswerChange"], (string)Application.Current.Resources["AppShellChangeStorePromptAnswerCancel"]);
            if (result)
            {
                System.Console.WriteLine("in Onboardingcommand: " + Environment.CurrentManagedThreadId);
                Dispatcher.Dispatch(() => FlyoutIsPresented = false);
                Analytics.Instance.OnNavigateTo("OnBoardingPage");
                // The onboarding page is resolved from the container and pushed modally over the
                // shell.
                await Shell.Current.Navigation.PushModalAsync(Ioc.Default.GetService<global::renbetro.Features.OnBoarding.Views.OnBoardingPage>());
            }
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }

	protected override bool OnBackButtonPressed()
	{
		var tag = this + ".OnBackButtonPressed";
		try
		{
			Analytics.Instance.OnNavigateTo("GoBack");

			// Gets the page shown by the current section; the null-conditionals yield null when
			// any level is missing.
			var page = (Current?.CurrentItem?.CurrentItem as IShellSectionController)?.PresentedPage;

			if (page is not null)
			{
				// When the page handles back itself, returning true suppresses the shell's default
				// back navigation.
				if (page.SendBackButtonPressed())
					return true;
			}
		}
		catch (Exception ex)
		{
			Track.Exception(tag, ex);
		}

		// Reached when no page handled the press or an exception was logged.
		return base.OnBackButtonPressed();
	}
}
