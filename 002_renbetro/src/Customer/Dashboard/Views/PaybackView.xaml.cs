/*
 * Dashboard view with three tap handlers, each of which records an analytics navigation event and
 * then opens a fixed web page outside the app. Each handler first asks for an external browser. If
 * the platform raises FeatureNotSupportedException, it logs the message and retries in
 * system-preferred mode. Any other failure, including one from the retry or the analytics call, is
 * reported through Track.Exception.
 */
using System;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;

namespace renbetro.Customer.Dashboard.Views
{
    public partial class PaybackView : ContentView
    {
        public PaybackView()
        {
            InitializeComponent();
        }

        public async void OnVoucherCardTapped(object sender, TappedEventArgs e)
        {
            // The tag pairs this view's ToString output with the handler name, so log entries show
            // which card's handler failed.
            string tag = $"{this}.{nameof(OnVoucherCardTapped)}";
            try
            {
                // The event is recorded before any launch attempt, so it is logged even when both
                // browser calls fail.
                Real.AppAnalytics.Analytics.Instance.OnNavigateTo("PaybackAppWithEVoucher", null);
                try
                {
                    await Browser.OpenAsync("https://m.payback.de/re/?id=real_app_collect",
                        BrowserLaunchMode.External);
                }
                catch (FeatureNotSupportedException ex)
                {
                    Track.Info(tag, ex.Message);
                    // This is the fallback launch. If it also throws, the outer catch reports the
                    // error.
                    await Browser.OpenAsync("https://m.payback.de/re/?id=real_app_collect",
                        BrowserLaunchMode.SystemPreferred);
                }
            }
            catch (Exception ex)
            {
                // As an async void handler, no caller can observe a thrown exception, so every
                // error is reported here instead.
                Track.Exception(tag, ex);
            }
        }

        public async void OnECouponsCardTapped(object sender, TappedEventArgs e)
        {
            string tag = $"{this}.{nameof(OnECouponsCardTapped)}";
            try
            {
                // This handler follows the same record, launch and fallback order as the voucher
                // handler, with its own event name and page.
                Real.AppAnalytics.Analytics.Instance.OnNavigateTo("PaybackAppWithECoupons", null);
                try
                {
                    await Browser.OpenAsync("https://www.payback.de/coupons?partnerId=lp21",
                        BrowserLaunchMode.External);
                }
                catch (FeatureNotSupportedException ex)
                {
                    Track.Info(tag, ex.Message);
                    await Browser.OpenAsync("https://www.payback.de/coupons?partnerId=lp21",
                        BrowserLaunchMode.SystemPreferred);
                }
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }

        public async void OnPaybackPayCardTapped(object sender, TappedEventArgs e)
        {
            string tag = $"{this}.{nameof(OnPaybackPayCardTapped)}";
            try
            {
                // This handler follows the same pattern again, with the pay event name and page.
                Real.AppAnalytics.Analytics.Instance.OnNavigateTo("PaybackAppWithPay", null);
                try
                {
                    await Browser.OpenAsync("https://m.payback.de/re/?id=real_app_pay",
                        BrowserLaunchMode.External);
                }
                catch (FeatureNotSupportedException ex)
                {
                    Track.Info(tag, ex.Message);
                    await Browser.OpenAsync("https://m.payback.de/re/?id=real_app_pay",
                        BrowserLaunchMode.SystemPreferred);
                }
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }
    }
}
