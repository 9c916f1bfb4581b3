/*
 * Shows the app version and build in a label, and sizes the info stack by the main display's pixel
 * height.
 */
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;

namespace renbetro.Customer.Shared.Views;

public partial class AppVersionView : ContentView
{
    public AppVersionView()
    {
        // Runs first so the named XAML elements exist before they are set.
        InitializeComponent();

        AppVersionLabel.Text = $"App Ver. {AppInfo.VersionString} ({AppInfo.BuildString})";

        // For example, a height of 2000 gives 180.
        AppInfoStackLayout.HeightRequest = DeviceDisplay.MainDisplayInfo.Height
        switch
        {
            <= 1334 => 160,
            > 1334 and <= 2340 => 180,
            _ => 200
        };
    }
}
