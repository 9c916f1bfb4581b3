/*
 * Raises the screen to full brightness while the page is visible and restores the earlier level
 * when it leaves. The constructor gets the brightness service from the default IoC container and
 * sets an orange status bar. OnAppearing saves the current brightness before overwriting it, and
 * OnDisappearing writes that saved value back, so the two methods work as a pair. Each method
 * catches its exceptions and reports them through Track.Exception, so a failing step skips the
 * steps after it.
 */
using renbetro.Base.Views;
using renbetro.Employee.Account.ViewModels;

namespace renbetro.Employee.Account.Views;

using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Mvvm.DependencyInjection;
using CommunityToolkit.Maui.Core;
using Real.AppAnalytics;
using Microsoft.Maui.Graphics;
using Plugin.Maui.ScreenBrightness;

public partial class AccountEmployeeOverviewPage : BaseContentPage<AccountEmployeeOverviewPageViewModel>
{
    private IScreenBrightness _screenBrightness;
    /// <summary>
    /// Holds 0 until the first OnAppearing, then the level captured on each appearance.
    /// </summary>
    private float _originalBrightness;

    public AccountEmployeeOverviewPage(AccountEmployeeOverviewPageViewModel viewModel) : base(viewModel)
    {
        string methodName = this + ".ctor";
        try
        {
            this._screenBrightness = Ioc.Default.GetService<IScreenBrightness>();
            this._originalBrightness = 0;
            InitializeComponent();
            Behaviors.Add(new StatusBarBehavior
            {
                StatusBarColor = Color.FromArgb("#E65028"),
                StatusBarStyle = StatusBarStyle.LightContent,
            });
        }
        catch (Exception e)
        {
            Track.Exception(methodName, e);
        }
    }

    protected override void OnAppearing()
    {
        string methodName = this + ".OnAppearing";
        try
        {
            base.OnAppearing();
            Analytics.Instance.OnScreenView(GetType().Name, null);
            // Read before setting 1.0f, or the restore would write full brightness back.
            this._originalBrightness = this._screenBrightness.Brightness;
            this._screenBrightness.Brightness = 1.0f;
            // Matched by UnsubscribeEvents in OnDisappearing, keeping subscriptions balanced
            // across repeated visits.
            BindingContext.SubscribeEvents();
        }
        catch (Exception e)
        {
            Track.Exception(methodName, e);
        }
    }

    protected override void OnDisappearing()
    {
        string methodName = this + ".OnDisappearing";
        try
        {
            base.OnDisappearing();
            Analytics.Instance.OnNavigateFrom(GetType().Name, null);
            this._screenBrightness.Brightness = this._originalBrightness;
            BindingContext.UnsubscribeEvents();
        }
        catch (Exception e)
        {
            Track.Exception(methodName, e);
        }
    }
}
