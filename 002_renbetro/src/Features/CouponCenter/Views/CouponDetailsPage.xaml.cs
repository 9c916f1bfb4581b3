/*
 * Shows one coupon's details with its barcode, and raises screen brightness to full while the page
 * is visible. The constructor hands the coupon model to the view model, builds the XAML, and fills
 * the validity, title, subtitle and barcode controls from the view model's CouponItem. OnAppearing
 * saves the current brightness and OnDisappearing writes it back, so the two calls must come in
 * pairs. Every method catches its own exceptions and reports them through Track.Exception with the
 * method name attached, so a failure never reaches the caller.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using Plugin.Maui.ScreenBrightness;
using renbetro.Base.Views;
using renbetro.Features.CouponCenter.ViewModels;
using renbetro.Services.CouponCenter.Models;
using renbetro.Services.Language;
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Core;
using Real.AppAnalytics;
using renbetro.Resources.Strings;
using AppResources = renbetro.Resources.Languages.Translations;

namespace renbetro.Features.CouponCenter.Views;

public partial class CouponDetailsPage : BaseContentPage<CouponDetailsPageViewModel>
{
    private readonly ILanguageService _languageService;
    private readonly IStorageService _storageService;

    /// <summary>
    /// Resolved from the Ioc container; OnAppearing and OnDisappearing use it to raise and then
    /// restore brightness.
    /// </summary>
    private readonly IScreenBrightness _screenBrightness;
    /// <summary>
    /// Holds the brightness saved in OnAppearing so that OnDisappearing can restore it; it stays 0
    /// until the page first appears.
    /// </summary>
    private float _originalBrightness;

    public CouponDetailsPage(CouponDetailsModel couponListItem, CouponDetailsPageViewModel viewModel) : base(viewModel)
    {
        try
        {
            _languageService = Ioc.Default.GetService<ILanguageService>();
            _storageService = Ioc.Default.GetService<IStorageService>();
            _screenBrightness = Ioc.Default.GetService<IScreenBrightness>();
            _originalBrightness = 0;

            // The coupon must be set on the view model first, because InitializeContent reads
            // BindingContext.CouponItem.
            BindingContext.Initialize(couponListItem);

            InitializeComponent();

            Behaviors.Add(new StatusBarBehavior
            {
                StatusBarColor = Color.FromArgb("#E65028"),
                StatusBarStyle = StatusBarStyle.LightContent,
            });

            // Runs after InitializeComponent, because it writes to the named labels and the
            // barcode view that InitializeComponent creates.
            InitializeContent();
        }
        catch (Exception error)
        {
            // Any failure here, such as a service that did not resolve, is only reported, so the
            // page can still be shown partly filled.
            Track.Exception(ToString() + ".ctor", error);
        }
    }

    protected override void OnAppearing()
    {
        try
        {
            base.OnAppearing();

            Analytics.Instance.OnScreenView(GetType().Name);

            // The current value is saved before the override, so OnDisappearing can put back the
            // user's own setting.
            _originalBrightness = _screenBrightness.Brightness;
            _screenBrightness.Brightness = 1.0f; // Set to maximum brightness

            // Brightness has already been raised at this point, so a missing view model only skips
            // the analytics event.
            if (BindingContext == null)
            {
                return;
            }

            var param = new Dictionary<string, string>
            {
                { CustomEventProperties.StoreBKZ, _storageService.MyStore.Bkz },
                { CustomEventProperties.Coupon, BindingContext.CouponItem.BarcodeData }
            };
            Analytics.Instance.OnCustomEvent(CustomEvents.CouponCenterDetailsShown, param);
        }
        catch (Exception error)
        {
            Track.Exception(ToString() + ".OnAppearing", error);
        }
    }

    /// <summary>
    /// Undoes what OnAppearing did by restoring the brightness saved there.
    /// </summary>
    protected override void OnDisappearing()
    {
        try
        {
            base.OnDisappearing();
            Analytics.Instance.OnNavigateFrom(GetType().Name);

            _screenBrightness.Brightness = _originalBrightness;
        }
        catch (Exception error)
        {
            Track.Exception(ToString() + ".OnDisappearing", error);
        }
    }

    /// <summary>
    /// Each date is written as day and month padded to two digits, then the year, so day 5 of month
    /// 3 gives "05.03.".
    /// </summary>
    private void InitializeContent()
    {
        try
        {
            var barcode = string.Empty;
            //Set validity
            if (BindingContext.CouponItem.ValidFrom.Equals(default(DateTime)))
            {
                // An unset ValidFrom (DateTime's default) shows only the end date; otherwise a
                // from-line and a till-line are joined by CRLF.
                ValidityLabel.Text =
                    $"{Application.Current.Resources[nameof(AppResources.ViewsCouponListCardViewValidTillText)]} {BindingContext.CouponItem.ValidTill.Day:00}.{BindingContext.CouponItem.ValidTill.Month:00}.{BindingContext.CouponItem.ValidTill.Year}";
            }
            else
            {
                ValidityLabel.Text =
                    $"{Application.Current.Resources[nameof(AppResources.ViewsCouponListCardViewValidFromText)]} {BindingContext.CouponItem.ValidFrom.Day:00}.{BindingContext.CouponItem.ValidFrom.Month:00}.{BindingContext.CouponItem.ValidFrom.Year}\r\n{Application.Current.Resources[nameof(AppResources.ViewsCouponListCardViewValidFromTillText)]} {BindingContext.CouponItem.ValidTill.Day:00}.{BindingContext.CouponItem.ValidTill.Month:00}.{BindingContext.CouponItem.ValidTill.Year}";
            }


            //Change rabatting text for Persil Promotion
            if (BindingContext.CouponItem.Title.Equals("1 Packung/Flasche GRATIS dazu"))
            {
                // For this one title, the label texts are chosen by the current two-letter
                // language code; German uses the coupon's own texts, and English, Turkish and
                // Ukrainian use fixed strings.
                if (_languageService.CurrentCulture.TwoLetterISOLanguageName.Equals("de"))
                {
                    TitleLabel.Text = BindingContext.CouponItem.Title;
                    SubtitleLabel.Text = BindingContext.CouponItem.Subtitle;
                }
                else if (_languageService.CurrentCulture.TwoLetterISOLanguageName.Equals("en"))
                {
                    TitleLabel.Text = "1 pack/bottle FREE";
                    SubtitleLabel.Text = "with the purchase of 2 packs/bottles of Persil";
                }
                else if (_languageService.CurrentCulture.TwoLetterISOLanguageName.Equals("tr"))
                {
                    TitleLabel.Text = "1 paket/şişe ÜCRETSİZ ekleyin";
                    SubtitleLabel.Text = "2 paket/şişe Persil alımında";
                }
                else if (_languageService.CurrentCulture.TwoLetterISOLanguageName.Equals("uk"))
                {
                    TitleLabel.Text = "Додайте 1 пачку/пляшку БЕЗКОШТОВНО";
                    SubtitleLabel.Text = "при покупці 2 пачок/пляшок Persil";
                }
            }
            else
            {
                TitleLabel.Text = BindingContext.CouponItem.Title;
                SubtitleLabel.Text = BindingContext.CouponItem.Subtitle;
            }

            // Parentheses in the barcode data become square brackets before the value reaches the
            // barcode view, so "(01)123" is shown as "[01]123".
            barcode = BindingContext.CouponItem.BarcodeData.Replace('(', '[').Replace(')', ']');

            //Load barcode
            BarcodeView.Value = barcode;
        }
        catch (Exception error)
        {
            Track.Exception(ToString() + ".InitializeContent", error);
        }
    }
}
