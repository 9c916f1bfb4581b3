using renbetro.Services.Configuration;

namespace renbetro.Base;

/// <summary>
/// The app's window (App.CreateWindow); it holds the app's configuration.
/// </summary>
public class AppWindow : Window
{
    readonly IConfigurationService _configurationService;

    public AppWindow(IConfigurationService configurationService)
    {
        _configurationService = configurationService;
    }
}
