/*
 * Scans an EAN-13 barcode with the camera, puts the decoded value into the view model's
 * EmployeeId, then swaps the scanner view for a staff number entry. The view model is the binding
 * context. OnAppearing subscribes its events, and OnDisappearing resets the visibility flags and
 * unsubscribes them, so each visit starts with the scanner. The handlers other than the empty
 * flash handler catch exceptions and report them through Track.Exception, tagged with the page and
 * method name.
 */
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Core;
using renbetro.Base.Views;
using renbetro.Employee.Account.ViewModels;
using ZXing.Net.Maui;

namespace renbetro.Employee.Account.Views;

public partial class AccountEmployeeScanPage : BaseContentPage<AccountEmployeeScanPageViewModel>
{
    public AccountEmployeeScanPage(AccountEmployeeScanPageViewModel viewModel) : base(viewModel)
    {
        InitializeComponent();
        Behaviors.Add(new StatusBarBehavior
        {
            StatusBarColor = Color.FromArgb("#E65028"),
            StatusBarStyle = StatusBarStyle.LightContent,
        });

        // Only EAN-13 codes are decoded. AutoRotate lets a code held at an angle still be read.
        BarcodeView.Options = new BarcodeReaderOptions()
        {
            Formats = BarcodeFormat.Ean13,
            AutoRotate = true,
        };
    }

    protected void BarcodesDetected(object sender, BarcodeDetectionEventArgs e)
    {
        var funcName = $"{this}.BarcodesDetected";

        try
        {
            if (e is null)
                return;

            if (e.Results.Any())
            {
                // When several codes are detected at once, the first result is taken as the
                // employee id.
                var mostProb = e.Results.First();
                BindingContext.EmployeeId = mostProb.Value;
                BindingContext.IsScannerVisible = false;
                BindingContext.IsStaffNumberEntryVisible = true;
            }
        }
        catch (Exception exc)
        {
            Track.Exception(funcName, exc);
        }
    }

    private void OnFlashTapped(object sender, EventArgs e)
    {
    }

    private void OnEmployeeFrameTapped(object sender, EventArgs e)
    {
        var funcName = $"{this}.OnEmployeeFrameTapped";

        try
        {
            // Tapping the employee frame moves keyboard focus into the staff number entry.
            StaffNumberEntry.Focus();
        }
        catch (Exception exc)
        {
            Track.Exception(funcName, exc);
        }
    }

    protected override void OnAppearing()
    {
        var funcName = $"{this}.OnAppearing";

        try
        {
            base.OnAppearing();
            BindingContext.SubscribeEvents();
            Real.AppAnalytics.Analytics.Instance.OnScreenView(GetType().Name);
        }
        catch (Exception exc)
        {
            Track.Exception(funcName, exc);
        }
    }

    protected override void OnDisappearing()
    {
        var funcName = $"{this}.OnDisappearing";

        try
        {
            base.OnDisappearing();
            // Restoring these flags means a return to this page shows the scanner again instead of
            // the entry left by the last scan.
            BindingContext.IsScannerVisible = true;
            BindingContext.IsStaffNumberEntryVisible = false;
            BindingContext.UnSubscribeEvents();

        Real.AppAnalytics.Analytics.Instance.OnNavigateFrom(GetType().Name);
        }
        catch (Exception exc)
        {
            Track.Exception(funcName, exc);
        }
    }

    private void BarcodeView_Tapped(object? sender, TappedEventArgs e)
    {
        var funcName = $"{this}.BarcodeView_Tapped";
        try
        {
            // Tapping the camera preview asks the camera to refocus.
            BarcodeView.AutoFocus();
        }
        catch (Exception exc)
        {
            Track.Exception(funcName, exc);
        }
    }

}
