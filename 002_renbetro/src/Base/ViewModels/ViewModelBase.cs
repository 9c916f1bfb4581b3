/*
 * Base for view models: a busy flag, a back command and one loading overlay shared by the show and
 * hide calls.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.DependencyInjection;
using Controls.UserDialogs.Maui;

namespace renbetro.Base.ViewModels;

public abstract partial class ViewModelBase : ObservableObject
{
    /// <summary>
    /// At most one overlay exists at a time. ShowLoadingOverlay reuses it while this field is set,
    /// and HideLoadingOverlay disposes it and clears the field.
    /// </summary>
    IHudDialog _loadingDialog;

    [ObservableProperty]
    private bool isBusy;

    [ObservableProperty]
    private ICommand backCommand;

    /// <summary>
    /// Shell's current page when a Shell is running, otherwise the application's main page, and
    /// null if neither exists.
    /// </summary>
    public Page CurrentMainPage => Shell.Current?.CurrentPage ?? Application.Current?.MainPage;

    public void ShowLoadingOverlay()
    {
        var tag = $"{this}.ShowLoadingOverlay";
        try
        {
            IsBusy = true;
            // A second Show while the overlay is up only sets IsBusy again. Calls don't nest, so
            // one Hide closes the overlay.
            if (_loadingDialog != null)
                return;

            Application.Current.Resources.TryGetValue("AppShellLoadingDialogText", out var text);
            _loadingDialog = Ioc.Default.GetService<IUserDialogs>()?.Loading(text as string);
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }

    public void HideLoadingOverlay()
    {
        var tag = $"{this}.HideLoadingOverlay";
        try
        {
            IsBusy = false;
            _loadingDialog?.Dispose();
            _loadingDialog = null;
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }
}
