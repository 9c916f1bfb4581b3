/*
 * Backs a store-closing page with four font sizes and a command that opens a website in the
 * browser. The constructor sets the default sizes so that bindings have values before OnAppearing
 * runs. OnAppearing then reads the main display size and chooses a size set in three tiers.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using renbetro.Base.ViewModels;

namespace renbetro.Features.Alerts.ViewModels;

public partial class ClosingDownPageViewModel : ViewModelBase
{
    /// <summary>
    /// ObservableProperty generates a public FontSizeXL property from this field, which raises
    /// change notifications. The other three fields work the same way.
    /// </summary>
    [ObservableProperty] private double fontSizeXL;
    [ObservableProperty] private double fontSizeL;
    [ObservableProperty] private double fontSizeM;
    [ObservableProperty] private double fontSizeS;

    public ClosingDownPageViewModel()
    {
        FontSizeXL = 100;
        FontSizeL = 48;
        FontSizeM = 42;
        FontSizeS = 22;
    }

    /// <summary>
    /// Call this when the page appears, so that the sizes are reapplied for the current display.
    /// </summary>
    public void OnAppearing()
    {
        var mainDisplayInfo = DeviceDisplay.MainDisplayInfo;
        // MainDisplayInfo reports the width and height in physical pixels, not device-independent
        // units.
        var width = mainDisplayInfo.Width;
        var height = mainDisplayInfo.Height;

        // Both limits must hold. For example, 750×1334 matches here. A display 700 wide and 2000
        // high fails the height test and falls through to the next tier.
        if (height <= 1334 && width <= 750) //small Phone e.g. iPhone SE
        {
            FontSizeXL = 100;
            FontSizeL = 48;
            FontSizeM = 42;
            FontSizeS = 22;
        }

        else if (height <= 2340 && width <= 1080)
        {
            FontSizeXL = 100;
            FontSizeL = 48;
            FontSizeM = 42;
            FontSizeS = 22;
        }

        else
        {
            FontSizeXL = 100;
            FontSizeL = 48;
            FontSizeM = 42;
            FontSizeS = 22;
        }
    }

    /// <summary>
    /// RelayCommand generates an OpenWebsiteCommand around this async method, for the view to bind
    /// to.
    /// </summary>
    [RelayCommand]
    private async Task OpenWebsite()
    {
        // The outer try swallows every exception, including a failure of the fallback call, so the
        // command never faults.
        try
        {
            try
            {
                // The first attempt opens the site in an external browser.
                await Browser.OpenAsync("https://www.supermarket.example", BrowserLaunchMode.External);
            }
            catch (FeatureNotSupportedException exception)
            {
                // This fallback runs only for FeatureNotSupportedException. Any other exception
                // from the first call goes straight to the outer catch without a retry.
                await Browser.OpenAsync("https://www.supermarket.example", BrowserLaunchMode.SystemPreferred);
            }
        }
        catch (Exception exception)
        {
        }
    }
}
