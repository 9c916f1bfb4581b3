/*
 * Drives the coupon center page. On appearing, it resets the empty-list state, then either
 * activates the center for a user who has it switched off or requests coupons when the service
 * reports some available. Replies arrive through the message bus: each request subscribes
 * OnCouponRequestComplete to CouponsReceivedEvent before calling the service, and the handler
 * unsubscribes, then refills CouponsCollection and IsCouponListEmpty from the event. Activation
 * fetches coupons and saves the user's enabled flag on a background task. The shared
 * NavigationHelper flag lets OnDisappearing recognise that the page was hidden by opening the
 * family browser link.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using EventBus.Maui;
using EventBus.Maui.Interfaces;
using renbetro.Base.ViewModels;
using renbetro.Events;
using renbetro.Features.CouponCenter.Helpers;
using renbetro.Services.CouponCenter;
using renbetro.Services.CouponCenter.Models;
using renbetro.Services.Identity;
using Microsoft.Maui.Controls;
using Microsoft.Maui.ApplicationModel;

namespace renbetro.Features.CouponCenter.ViewModels
{
    public partial class CouponCenterPageViewModel : ViewModelBase
    {
        #region Private fields

        /// <summary>
        /// Both services are set once in the constructor and used by every method below.
        /// </summary>
        ICouponCenterService _couponCenterService;
        IAppUserService _appUserService;
        /// <summary>
        /// The collection is created in Initialize and afterwards only cleared and refilled, so a
        /// bound view keeps the same instance.
        /// </summary>
        private ObservableCollection<CouponDetailsModel> _couponsCollection;

        #endregion

        #region Clusters

        /// <summary>
        /// The toolkit generates a public CouponItem property with change notification from this
        /// field; the fields below work the same way.
        /// </summary>
        [ObservableProperty]
        CouponDetailsModel couponItem;

        [ObservableProperty]
        bool isActivated;

        [ObservableProperty]
        bool isActivationRequested;

        /// <summary>
        /// Starts true and becomes false only after a successful reply that carries at least one
        /// coupon.
        /// </summary>
        [ObservableProperty]
        bool isCouponListEmpty;

        #endregion

        #region Properties
        public ObservableCollection<CouponDetailsModel> CouponsCollection
        {
            get { return _couponsCollection; }
            set { SetProperty(ref _couponsCollection, value); }
        }
        #endregion

        /// <summary>
        /// Holds the most recently created CouponsReceivedEvent subscription; each assignment
        /// replaces it, and the handler unsubscribes whatever is stored here.
        /// </summary>
        ISubscription<CouponsReceivedEvent> CouponsReceivedSub { get; set; }

        public CouponCenterPageViewModel(IAppUserService appUserService, ICouponCenterService couponCenterService)
        {
            string tag = $"{this}.ctor";
            try
            {
                _appUserService = appUserService;
                _couponCenterService = couponCenterService;
                // Exceptions here are tracked rather than rethrown, so construction completes even
                // if Initialize fails.
                Initialize();
            }
            catch (Exception e)
            {
                Track.Exception(tag, e);
            }
        }

        public void Initialize()
        {
            string tag = $"{this}.Initialize";
            try
            {
                // Starting state: no coupons, list shown as empty, activated, and no activation
                // requested yet.
                CouponsCollection = new ObservableCollection<CouponDetailsModel>();
                IsCouponListEmpty = true;

                IsActivated = true;
                IsActivationRequested = false;
            }
            catch (Exception e)
            {
                Track.Exception(tag, e);
            }
        }

        public void OnAppearing()
        {
            string tag = $"{this}.OnAppearing";
            try
            {
                IsCouponListEmpty = true;
                // The generated setter notifies only on a change, so this extra call re-announces
                // true even when the value was already true.
                OnPropertyChanged(nameof(IsCouponListEmpty));

                IsActivated = true;

                // With user data present and the center switched off, activation is requested and
                // performed, and it fetches the coupons itself. Otherwise, including when Data is
                // null, coupons are requested only if the service reports more than zero
                // available; with zero, no request is made and the list stays empty.
                if (_appUserService.Data != null && _appUserService.Data.IsCouponCenterEnabled == false)
                {
                    IsActivationRequested = true;
                    ActivateCouponCenter();
                }
                else if (_couponCenterService.Status.CouponsAvailable > 0)
                {
                    GetCoupons();
                }

                // Persistent coupons are requested independently of the branch above, and their
                // subscription overwrites CouponsReceivedSub.
                if (_couponCenterService.HasPersistentCoupons)
                {
                    CouponsReceivedSub = MessageBus.Instance.Subscribe<CouponsReceivedEvent>(OnCouponRequestComplete);
                    _couponCenterService.GetPersistentCoupons();
                }
            }
            catch (Exception e)
            {
                Track.Exception(tag, e);
            }
        }

        public void OnDisappearing()
        {
            string tag = $"{this}.OnDisappearing";
            try
            {
                // Set by the banner command, so this disappearance was caused by opening the
                // browser. Clearing it limits its effect to a single disappearance.
                if (NavigationHelper.Instance.IsNavigatingInternal)
                {
                    NavigationHelper.Instance.IsNavigatingInternal = false;
                    return;
                }
            }
            catch (Exception e)
            {
                Track.Exception(tag, e);
            }
        }

        public void GetCoupons()
        {
            string tag = $"{this}.GetCoupons";
            try
            {
                // Subscribing before the request means a reply published while GetCoupons is still
                // running still reaches the handler.
                CouponsReceivedSub = MessageBus.Instance.Subscribe<CouponsReceivedEvent>(OnCouponRequestComplete);
                _couponCenterService.GetCoupons();
            }
            catch (Exception e)
            {
                Track.Exception(tag, e);
            }
        }

        public void ActivateCouponCenter()
        {
            string tag = $"{this}.ActivateCouponCenter";
            try
            {
                // Without user data, nothing happens, not even a coupon fetch.
                if (_appUserService.Data == null)
                {
                    return;
                }

                // Proceeds when activation was explicitly requested or the center is already
                // enabled. Example: enabled false and no request means nothing is done.
                if (IsActivationRequested || _appUserService.Data.IsCouponCenterEnabled)
                {
                    GetCoupons();
                    IsActivated = true;
                    // The enabled flag is written and saved off the calling thread, and only when
                    // it is still false, so an already enabled user causes no save.
                    Task.Run(() =>
                    {
                        if (_appUserService.Data.IsCouponCenterEnabled == false)
                        {
                            _appUserService.Data.IsCouponCenterEnabled = true;
                            _appUserService.SaveChanges();
                        }
                    });
                }
            }
            catch (Exception e)
            {
                Track.Exception(tag, e);
            }
        }

        // Commands
        public ICommand ActivateCouponsCommand => new Command(ActivateCouponsCommandAction);
        async void ActivateCouponsCommandAction()
        {
            string tag = $"{this}.ActivateCouponsCommandAction";
            try
            {
                // Set first, so the check in ActivateCouponCenter passes even while the user's
                // enabled flag is still false.
                IsActivationRequested = true;

                if (_appUserService.Data != null)
                {
                    ActivateCouponCenter();
                }
            }
            catch (Exception e)
            {
                Track.Exception(tag, e);
            }
        }

        public ICommand MyFamilyLoginBannerTappedCommand => new Command(MyFamilyLoginBannerTappedCommandAction);
        async void MyFamilyLoginBannerTappedCommandAction()
        {
            string tag = $"{this}.MyFamilyLoginBannerTappedCommandAction";
            try
            {
                // Set before the browser opens, so the page's OnDisappearing sees it when the
                // browser hides the page.
                NavigationHelper.Instance.IsNavigatingInternal = true;
                Real.AppAnalytics.Analytics.Instance.OnNavigateTo("Browser: https://www.market.example/family/", null);
                await Browser.OpenAsync("https://www.market.example/family/");
            }
            catch (Exception e)
            {
                Track.Exception(tag, e);
            }
        }

        // Event handlers
        void OnCouponRequestComplete(CouponsReceivedEvent e)
        {
            string tag = $"{this}.OnCouponRequestCompleted";
            try
            {
                // Removing the subscription first makes each request's handler run once.
                MessageBus.Instance.UnSubscribe(CouponsReceivedSub);
                // Cleared before the success check, so a failed reply leaves an empty list.
                CouponsCollection.Clear();

                if (e.IsSuccess)
                {
                    foreach (var item in e.Coupons)
                    {
                        CouponsCollection.Add(item);
                    }

                    // Example: three coupons give Any() true, so the flag is false; zero coupons
                    // give true.
                    IsCouponListEmpty = e.Coupons.Any() == false;
                    OnPropertyChanged(nameof(IsCouponListEmpty));
                }
                else
                {
                    IsCouponListEmpty = true;
                    OnPropertyChanged(nameof(IsCouponListEmpty));
                }
            }
            catch (Exception exception)
            {
                Track.Exception(tag, exception);
            }
        }
    }
}
