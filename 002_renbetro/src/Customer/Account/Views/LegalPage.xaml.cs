/*
 * Shows a legal page whose font, row-height and icon sizes are picked from the screen resolution
 * before the XAML is built. While the page is visible, its view model's events are subscribed and
 * analytics screen events are logged. Taps on frames open a web view route named after the frame,
 * and the employee-login button goes either to the employee overview or, once camera permission is
 * granted, to the scan page. Every handler catches its own exceptions and reports them through
 * Track.Exception instead of rethrowing.
 */
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Mvvm.DependencyInjection;
using renbetro.Base;
using renbetro.Base.Views;
using renbetro.Customer.Account.ViewModels;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Real.AppAnalytics;

namespace renbetro.Customer.Account.Views;

public partial class LegalPage : BaseContentPage<SettingsPageViewModel>
{
    #region Properties

    public double FontSize { get; set; }

    public double HeightRequestSize { get; set; }

    public double SVGSize { get; set; }

    #endregion

    #region Methods

    public LegalPage(SettingsPageViewModel viewModel) : base(viewModel)
    {
        var tag = $"{this}.Ctor";
        try
        {
            // Sizes must be set before InitializeComponent reads them through bindings. These
            // setters raise no change notification, so values assigned later would not reach the
            // layout.
            SetUpFontSize();
            InitializeComponent();

            var statusBarBehavior = new StatusBarBehavior
            {
                StatusBarColor = Color.FromArgb("#E65028"),
                StatusBarStyle = CommunityToolkit.Maui.Core.StatusBarStyle.LightContent
            };
            
            Behaviors.Add(statusBarBehavior);
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
    }
    
    protected override void OnAppearing()
    {
        base.OnAppearing();
        var viewModel = BindingContext;
        // A missing view model skips both the event subscription and the screen-view analytics.
        if (viewModel is null) return;
        viewModel.SubscribeEvents();
        Analytics.Instance.OnScreenView(GetType().Name, null);
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        var viewModel = BindingContext;
        if (viewModel is null) return;
        // Mirrors the subscription in OnAppearing, so handlers are only attached while the page is
        // shown.
        viewModel.UnsubscribeEvents();
        Analytics.Instance.OnNavigateFrom(GetType().Name, null);
    }

    public void SetUpFontSize()
    {
        var tag = $"{this}.SetUpFontSize";
        try
        {
            var displayInfo = DeviceDisplay.MainDisplayInfo;
            double width = displayInfo.Width;
            double height = displayInfo.Height;

            // Display sizes are in pixels, and both must exceed the limits. For example, 1080x2340
            // gives 18/50/20, while exactly 640x1136 falls to 16/40/16.
            if (width > 640 && height > 1136)
            {
                FontSize = 18;
                HeightRequestSize = 50;
                SVGSize = 20;
            }
            else
            {
                FontSize = 16;
                HeightRequestSize = 40;
                SVGSize = 16;
            }
        }
        catch (Exception e)
        {
            Track.Exception(tag, e);
        }
    }

    /// <summary>
    /// Because this is async void, any exception must be caught here, since no caller can observe
    /// it.
    /// </summary>
    public async void OnButtonTapped(object sender, EventArgs e)
    {
        var tag = $"{this}.OnButtonTapped";
        try
        {
            // Senders other than a Frame are ignored.
            if (sender is not Frame frame) return;
            
            // Every "Frame" substring is removed from the AutomationId. For example,
            // "ImprintFrame" becomes pageName "Imprint".
            var pageName = frame.AutomationId.Replace("Frame", "");
            Analytics.Instance.OnNavigateTo($"WebViewPage?pageName={pageName}", null);
            await Shell.Current.GoToAsync($"WebViewPage?pageName={pageName}");
        }
        catch (Exception exception)
        {
            Track.Exception(tag, exception);
        }
    }

    public void TranslatedWithDeepL_Tapped(object sender, EventArgs e)
    {
        var tag = $"{this}.TranslatedWithDeepL_Tapped";
        try
        {
            Browser.OpenAsync("https://www.deepl.com");
        }
        catch (Exception exception)
        {
            Track.Exception(tag, exception);
        }
    }

    private async void OnEmployeeLoginButtonClicked(object sender, EventArgs? e)
    {
        var tag = $"{this}.OnEmployeeLoginButtonClicked";
        try
        {
            var employeeService = Ioc.Default.GetService<Services.Employee.IEmployeeService>();
            
            // This pattern is false both when no service is registered and when the employee is
            // not verified, so either case falls through to the camera path.
            if (employeeService is { IsVerified: true })
            {
                Analytics.Instance.OnNavigateTo("AccountEmployeeOverviewPage", null);
                await Shell.Current.GoToAsync("AccountEmployeeOverviewPage");
                return;
            }

            // Each permission branch below hides the overlay before it navigates or shows a
            // message.
            BindingContext.ShowLoadingOverlay();

            var status = await Permissions.CheckStatusAsync<Permissions.Camera>();

            if (status == PermissionStatus.Granted)
            {
                BindingContext.HideLoadingOverlay();
                Analytics.Instance.OnNavigateTo("AccountEmployeeScanPage", null);
                await Shell.Current.GoToAsync("AccountEmployeeScanPage");
            }
            else
            {
                // Permission is requested only when the first check did not report it as already
                // granted.
                status = await Permissions.RequestAsync<Permissions.Camera>();

                if (status == PermissionStatus.Granted)
                {
                    BindingContext.HideLoadingOverlay();
                    Analytics.Instance.OnNavigateTo("AccountEmployeeScanPage", null);
                    await Shell.Current.GoToAsync("AccountEmployeeScanPage");
                }
                else
                {
                    BindingContext.HideLoadingOverlay();
                    Toast.MakeText("Kann ohne Zugriff auf die Kamere nicht fortfahren", ToastDuration.Long);
                }
            }
        }
        catch (Exception exception)
        {
            Track.Exception(tag, exception);
        }
    }

    #endregion
}
