/*
 * Shows one coupon as a card and opens its details page when tapped. When a coupon model becomes
 * the binding context, the view sizes its three labels from the main display's pixel dimensions,
 * writes a validity line from the coupon dates, and sets title and subtitle, swapping in built-in
 * translations for one known title. The click handler pushes a details page for that same bound
 * coupon and then reports the view through the coupon service. Both handlers log any exception
 * through Track.Exception instead of rethrowing.
 */
using renbetro.Features.CouponCenter.Helpers;
using renbetro.Features.CouponCenter.ViewModels;
using renbetro.Services.CouponCenter;
using renbetro.Services.Language;
using Microsoft.Maui.Devices;

namespace renbetro.Features.CouponCenter.Views;

public partial class CouponListCardView : ContentView
{
    /// <summary>
    /// Resolved once in the constructor from the toolkit's default service locator: the coupon
    /// service records coupon views in the click handler, and the language service supplies the
    /// current culture in the binding handler.
    /// </summary>
    ICouponCenterService _couponCenterService;
    ILanguageService _languageService;

    public CouponListCardView()
    {
        // Services are fetched before InitializeComponent, so they are already set if building the
        // component causes a binding change.
        _couponCenterService = CommunityToolkit.Mvvm.DependencyInjection.Ioc.Default.GetService<ICouponCenterService>();
        _languageService = CommunityToolkit.Mvvm.DependencyInjection.Ioc.Default.GetService<ILanguageService>();
        InitializeComponent();
    }

    public async void OnOpenBarcodeClicked(object sender, EventArgs e)
    {
        string _tag = this + ".OnOpenBarcodeClicked";
        try
        {
            // Raised before PushAsync so the flag is already set while the navigation runs.
            NavigationHelper.Instance.IsNavigatingInternal = true;
            var couponListItem = BindingContext as Services.CouponCenter.Models.CouponDetailsModel;
            var viewModel = CommunityToolkit.Mvvm.DependencyInjection.Ioc.Default.GetService<CouponDetailsPageViewModel>();
            await Shell.Current.Navigation.PushAsync(new CouponDetailsPage(couponListItem, viewModel));
            // The view is tracked only after the push completes without throwing, and only for a
            // bound coupon with a non-empty Id; a null item is still passed to the page.
            if (couponListItem != null && !string.IsNullOrEmpty(couponListItem.Id))
            {
                _couponCenterService.TrackCouponView(couponListItem.Id);
            }
        }
        catch (Exception ex)
        {
            Track.Exception(_tag, ex);
        }
    }



    /// <summary>
    /// Returns early when the context is null or not a coupon model, leaving the labels as they
    /// were.
    /// </summary>
    protected override void OnBindingContextChanged()
    {
        string _tag = this + ".OnBindingContextChanged";
        try
        {
            base.OnBindingContextChanged();
            var item = BindingContext as Services.CouponCenter.Models.CouponDetailsModel;

            if (item is null)
                return;

            // the choose device resolution code for make component coupon card view more beautiful.
            var display = DeviceDisplay.MainDisplayInfo;
            var screenWidth = display.Width;
            var screenHeight = display.Height;
            // Width and height are in pixels and must both fit: a 720x1280 display gets 13/11/9, a
            // 1080x2340 display falls to the second branch, and anything wider or taller gets
            // 14/12/10 as well.
            if (screenHeight <= 1334 && screenWidth <= 750)
            {
                TitleLabel.FontSize = 13;
                SubtitleLabel.FontSize = 11;
                ValidityLabel.FontSize = 9;
            }
            else if (screenHeight <= 2340 && screenWidth <= 1080)
            {
                TitleLabel.FontSize = 14;
                SubtitleLabel.FontSize = 12;
                ValidityLabel.FontSize = 10;
            }
            else
            {
                TitleLabel.FontSize = 14;
                SubtitleLabel.FontSize = 12;
                ValidityLabel.FontSize = 10;
            }

            // Set the validity text of the component.
            if (item.ValidFrom.Equals(default))
            {
                ValidityLabel.Text = $"{Microsoft.Maui.Controls.Application.Current.Resources["ViewsCouponListCardViewValidTillText"]} {string.Format("{0:00}", item.ValidTill.Day)}.{string.Format("{0:00}", item.ValidTill.Month)}.{item.ValidTill.Year}";
            }
            else
            {
                ValidityLabel.Text = $"{Microsoft.Maui.Controls.Application.Current.Resources["ViewsCouponListCardViewValidFromText"]} {string.Format("{0:00}", item.ValidFrom.Day)}.{string.Format("{0:00}", item.ValidFrom.Month)}.{item.ValidFrom.Year}\r\n{Microsoft.Maui.Controls.Application.Current.Resources["ViewsCouponListCardViewValidFromTillText"]} {string.Format("{0:00}", item.ValidTill.Day)}.{string.Format("{0:00}", item.ValidTill.Month)}.{item.ValidTill.Year}";

            }

            // Exact match against one German title; for de, en, tr or uk the labels get the model
            // text or a built-in translation, and for any other language the title and subtitle
            // labels are left unchanged.
            if (item.Title.Equals("1 Packung/Flasche GRATIS dazu"))
            {
                if (_languageService.CurrentCulture.TwoLetterISOLanguageName.Equals("de"))
                {
                    TitleLabel.Text = item.Title;
                    SubtitleLabel.Text = item.Subtitle;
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
                TitleLabel.Text = item.Title;
                SubtitleLabel.Text = item.Subtitle;
            }
        }
        catch (Exception ex)
        {
            Track.Exception(_tag, ex);
        }
    }
}
