/*
 * MAUI view whose layout is declared in its paired XAML.
 */
using Microsoft.Maui.Controls;

namespace renbetro.Features.CouponCenter.Views;

public partial class CouponCenterActivationContentView : ContentView
{
    public CouponCenterActivationContentView()
    {
        // Builds the controls declared in that XAML.
        InitializeComponent();
    }
}
