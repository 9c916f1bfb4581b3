/*
 * Backs a mandatory update page that shows a version label and release notes, and offers a command
 * that opens the platform's store listing. The constructor fills both labels from the stored
 * version info when it exists and keeps the placeholder text otherwise. Update decides which store
 * to open from the platform and the device manufacturer, and logs any exception through Track.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using renbetro.Base.ViewModels;
using renbetro.Services.Storage;
using Plugin.StoreReview;

namespace renbetro.Features.Alerts.ViewModels;

public partial class MandatoryUpdatePageViewModel : ViewModelBase
{
    private readonly IStorageService _storageService;

    /// <summary>
    /// The placeholders are assigned first, so that when the stored version info is null the page
    /// still shows text and not nulls.
    /// </summary>
    public MandatoryUpdatePageViewModel(IStorageService storageService)
    {
        _storageService = storageService;

        VersionLabelText = "v. x.x.x";
        UpdateDescriptionLabelText = "";

        // If the stored info is present, it replaces both placeholders. For example, a
        // VersionNumber of 2.3.1 produces the label "v. 2.3.1".
        var info = _storageService.VersionInfoDetails;
        if (info == null) return;
        VersionLabelText = $"v. {info.VersionNumber}";
        UpdateDescriptionLabelText = info.ReleaseNotes;
    }

    /// <summary>
    /// ObservableProperty generates the VersionLabelText and UpdateDescriptionLabelText properties
    /// that the constructor assigns above.
    /// </summary>
    [ObservableProperty] private string versionLabelText;
    [ObservableProperty] private string updateDescriptionLabelText;

    [RelayCommand]
    public void Update()
    {
        // The log source combines the instance's ToString() result with the method name, so the
        // logged exceptions can be attributed to this method.
        var logSource = $"{this}.{nameof(Update)}";
        try
        {
            // The manufacturer string is lower-cased before comparing, so differences in casing
            // still match. This branch and the next one test the same manufacturer with opposite
            // results, so on Android exactly one of them runs.
            if (DeviceInfo.Platform == DevicePlatform.Android &&
                DeviceInfo.Manufacturer.ToLower().Equals("huawei"))
                Browser.OpenAsync("https://appgallery.example/app");

            if (DeviceInfo.Platform == DevicePlatform.Android &&
                !DeviceInfo.Manufacturer.ToLower().Equals("huawei"))
                CrossStoreReview.Current.OpenStoreListing("YOUR_ANDROID_PACKAGE_NAME");

            if (DeviceInfo.Platform == DevicePlatform.iOS)
                CrossStoreReview.Current.OpenStoreListing("YOUR_APP_STORE_ID");
        }
        catch (Exception exception)
        {
            // Exceptions are logged and not rethrown, so the command never surfaces an error to
            // the view.
            Track.Exception(logSource, exception);
        }
    }
}
