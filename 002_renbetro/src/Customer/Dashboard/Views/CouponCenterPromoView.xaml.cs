/*
 * Shows a tappable promo with the number of available coupons. Binding a new CouponStatus runs the
 * property-changed callback, which copies the status into the plain CouponStatus property and
 * calls UpdateView to set visibility, the count text and an enlarged font size. Those two values
 * are announced through this class's own PropertyChanged event. Tapping the promo logs an
 * analytics navigation and then routes to the coupon center page.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using renbetro.Customer.Dashboard.Models;
using renbetro.Features.CouponCenter.Views;


namespace renbetro.Customer.Dashboard.Views;

public partial class CouponCenterPromoView : ContentView, INotifyPropertyChanged
{

    private string _couponNumberString;
    private double _updatedPromoFontSize;


    public event PropertyChangedEventHandler PropertyChanged;

    public CouponStatusModel CouponStatus { get; set; }
    public double PromoFontSize { get => (double)GetValue(PromoFontSizeProperty); set => SetValue(PromoFontSizeProperty, value); }
    public string CouponNumberString { get => _couponNumberString; set => SetProperty(ref _couponNumberString, value); }
    public double UpdatedPromoFontSize { get => _updatedPromoFontSize; set => SetProperty(ref _updatedPromoFontSize, value); }

    /// <summary>
    /// The callback is the only path from a bound value to UpdateView; assigning CouponStatus
    /// directly in code does not refresh the view.
    /// </summary>
    public static readonly BindableProperty CouponStatusProperty = BindableProperty.Create("CouponStatus", typeof(CouponStatusModel), typeof(CouponCenterPromoView), null, BindingMode.TwoWay, propertyChanged: CouponStatusPropertyChanged);

    /// <summary>
    /// With the default of 12.0, UpdateView sets UpdatedPromoFontSize to 18.
    /// </summary>
    public static readonly BindableProperty PromoFontSizeProperty = BindableProperty.Create("PromoFontSize", typeof(double), typeof(CouponCenterPromoView), 12.0, BindingMode.OneWay);




    public CouponCenterPromoView()
    {
        InitializeComponent();
    }

    private static void CouponStatusPropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        var view = (CouponCenterPromoView)bindable;
        view.CouponStatus = (CouponStatusModel)newValue;
        view.UpdateView();
    }

    /// <summary>
    /// Runs only when CouponStatus changes, so a later PromoFontSize change leaves
    /// UpdatedPromoFontSize as it was.
    /// </summary>
    public void UpdateView()
    {
        IsVisible = CouponStatus.HasCoupons;
        CouponNumberString = $"{CouponStatus.CouponsAvailable}";
        UpdatedPromoFontSize = PromoFontSize * 1.5;
    }

    private async void ClickGestureRecognizer_Clicked(object sender, EventArgs e)
    {
        Real.AppAnalytics.Analytics.Instance.OnNavigateTo(nameof(CouponCenterPage), null);
        // The leading // makes the route absolute, placing the coupon page under DashboardPage.
        await Shell.Current.GoToAsync($"//DashboardPage/{nameof(CouponCenterPage)}");
    }

    /// <summary>
    /// Assigns and raises the event on every call, without comparing the old and new values.
    /// </summary>
    protected void SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
    {
        storage = value;
        RaisePropertyChanged(propertyName);
    }

    protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
    {
        if (propertyName != null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
