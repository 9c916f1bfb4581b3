/*
 * Prepares the texts for a coupon details page. Initialize stores the given coupon and fills three
 * disclaimer lines: first with app resource defaults chosen by the coupon's type, then each line
 * is replaced by the coupon's own text when that text is non-empty. The parameterless constructor
 * leaves every property unset, so Initialize must be called before the page shows anything.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;
using renbetro.Base.ViewModels;
using renbetro.Services.CouponCenter.Models;
using VelreVel.AppBackend.Model;

namespace renbetro.Features.CouponCenter.ViewModels
{
    public partial class CouponDetailsPageViewModel : ViewModelBase
    {
        #region Clusters

        /// <summary>
        /// The toolkit generates public properties with change notification from these fields,
        /// which the page binds to.
        /// </summary>
        [ObservableProperty]
        CouponDetailsModel couponItem;

        [ObservableProperty]
        string disclaimerText1;

        [ObservableProperty]
        string disclaimerText2;

        [ObservableProperty]
        string disclaimerText3;

        #endregion

        public CouponDetailsPageViewModel()
        {
        }

        public void Initialize(CouponDetailsModel couponListItem)
        {
            string tag = $"{this}.Initialize";
            try
            {
                // A null couponListItem makes the type check below throw; the catch records it,
                // and the disclaimers stay unset.
                CouponItem = couponListItem;

                // Set default disclaimers
                if (CouponItem.CouponType == CouponType.pbGeneric)
                {
                    // Each lookup result is cast to string. A failed lookup or a non-string value
                    // throws into the catch, leaving the remaining lines with their previous
                    // values.
                    DisclaimerText1 = (string)Microsoft.Maui.Controls.Application.Current.Resources["ViewsCouponDetailsPagePbGenericDisclaimerText1"];
                    DisclaimerText2 = (string)Microsoft.Maui.Controls.Application.Current.Resources["ViewsCouponDetailsPagePbGenericDisclaimerText2"];
                    DisclaimerText3 = (string)Microsoft.Maui.Controls.Application.Current.Resources["ViewsCouponDetailsPagePbGenericDisclaimerText3"];
                }
                else if (CouponItem.CouponType == CouponType.pbCategory)
                {
                    DisclaimerText1 = (string)Microsoft.Maui.Controls.Application.Current.Resources["ViewsCouponDetailsPagePbCategoryDisclaimerText1"];
                    DisclaimerText2 = (string)Microsoft.Maui.Controls.Application.Current.Resources["ViewsCouponDetailsPagePbCategoryDisclaimerText2"];
                    DisclaimerText3 = (string)Microsoft.Maui.Controls.Application.Current.Resources["ViewsCouponDetailsPagePbCategoryDisclaimerText3"];
                }
                else
                {
                    // Every coupon type other than pbGeneric and pbCategory uses this third set of
                    // defaults.
                    DisclaimerText1 = (string)Microsoft.Maui.Controls.Application.Current.Resources["ViewsCouponDetailsPageRealbarDisclaimerText1"];
                    DisclaimerText2 = (string)Microsoft.Maui.Controls.Application.Current.Resources["ViewsCouponDetailsPageRealbarDisclaimerText2"];
                    DisclaimerText3 = (string)Microsoft.Maui.Controls.Application.Current.Resources["ViewsCouponDetailsPageRealbarDisclaimerText3"];
                }

                // Set custom disclaimers
                if (!string.IsNullOrEmpty(CouponItem.Disclaimer1))
                {
                    // Each line is overridden independently. Example: with an empty Disclaimer1
                    // and a set Disclaimer2, line one keeps its default and line two shows the
                    // coupon's text.
                    DisclaimerText1 = CouponItem.Disclaimer1;
                }

                if (!string.IsNullOrEmpty(CouponItem.Disclaimer2))
                {
                    DisclaimerText2 = CouponItem.Disclaimer2;
                }

                if (!string.IsNullOrEmpty(CouponItem.Disclaimer3))
                {
                    DisclaimerText3 = CouponItem.Disclaimer3;
                }
            }
            catch (Exception e)
            {
                Track.Exception(tag, e);
            }
        }
    }
}
