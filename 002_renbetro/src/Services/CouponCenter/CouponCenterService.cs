/*
 * Tracks coupon availability and delivers coupon lists to the UI over the message bus. Requests go
 * out through the coupon API, and results return asynchronously through ApiEvents handlers. Those
 * handlers merge in any still-valid locally held coupons before publishing CouponsReceivedEvent or
 * CouponsAvailableEvent. Availability is checked again when launching finishes, on resume, and
 * when a user is new or logs out. Status keeps the latest count and timestamp.
 */
using System;
using EventBus.Maui;
using EventBus.Maui.Interfaces;
using renbetro.Events;
using renbetro.Services.CouponCenter.Models;
using renbetro.Services.Identity;
using renbetro.Services.Storage;
using VelreVel.AppBackend.Api;
using VelreVel.AppBackend.Events;
using VelreVel.AppBackend.Events.Models;

namespace renbetro.Services.CouponCenter {
    public class CouponCenterService : ICouponCenterService {
        readonly IStorageService _storageService;
        readonly IAppUserService _appUserService;
        readonly CouponApiInterface _api;


        /// <summary>
        /// Locally held coupons that are merged into API results; an entry counts only while its
        /// ValidTill is not in the past.
        /// </summary>
        List<CouponDetailsModel> _persistentCoupons;

        CouponCenterStatusModel _status;
        public CouponCenterStatusModel Status {
            get => _status;
        }

        ISubscription<AppLifecycleEventFinishedLaunching> FinishedLaunchingSub { get; set; }
        ISubscription<AppUserUpdatedEvent> AppUserUpdateSub { get; set; }

        /// <summary>
        /// Compares against the clock on every read, so expired entries stay in the list but stop
        /// counting.
        /// </summary>
        public bool HasPersistentCoupons { get { return _persistentCoupons.Where(c => c.ValidTill >= DateTime.Now).Any(); } }

        public CouponCenterService(IStorageService storageService, IAppUserService appUserService, CouponApiInterface couponApi) {
            _storageService = storageService;
            _appUserService = appUserService;
            _api = couponApi;
            // Assigned before subscribing so that a handler firing early never reads a null list.
            _persistentCoupons = new List<CouponDetailsModel>();

            SubscribeEvents();
            SetupPersistentCoupons();
        }
        /// <summary>
        /// Failures are tracked, not thrown, so an exception partway through leaves the earlier
        /// subscriptions in place.
        /// </summary>
        void SubscribeEvents() {
            string tag = $"{this}.SubscribeEvents";
            try {
                ApiEvents.Instance.Coupon.RequestComplete += OnCouponRequestCompleted;
                ApiEvents.Instance.Coupon.AvailableRequestComplete += OnAvailableRequestCompleted;
                FinishedLaunchingSub = MessageBus.Instance.Subscribe<AppLifecycleEventFinishedLaunching>(OnFinishedLaunching);
                AppUserUpdateSub = MessageBus.Instance.Subscribe<AppUserUpdatedEvent>(OnAppUserUpdatedEvent);
            } catch (Exception ex) {
                Track.Exception(tag, ex);
            }
        }
        void UnsubscribeEvents() {
            string tag = $"{this}.UnsubscribeEvents";
            try {
                ApiEvents.Instance.Coupon.RequestComplete -= OnCouponRequestCompleted;
                ApiEvents.Instance.Coupon.AvailableRequestComplete -= OnAvailableRequestCompleted;
                MessageBus.Instance.UnSubscribe<AppLifecycleEventFinishedLaunching>(FinishedLaunchingSub);
            } catch (Exception ex) {
                Track.Exception(tag, ex);
            }
        }
        /// <summary>
        /// Replaces any status set by an earlier availability response with a zero count and a
        /// default timestamp.
        /// </summary>
        public void Start() {
            string tag = $"{this}.Start";
            try {
                _status = new CouponCenterStatusModel() {
                    AccountNumber = "",
                    IsMyFamily = false,
                    LastUpdate = new DateTime(),
                    CouponsAvailable = 0
                };
            } catch (Exception ex) {
                Track.Exception(tag, ex);
            }
        }

        public void Resume() {
            string tag = $"{this}.Resume";
            try {
                CheckCoupons();
            } catch (Exception ex) {
                Track.Exception(tag, ex);
            }
        }

        /// <summary>
        /// Reuses the completion handler with null event data, so only the still-valid local
        /// coupons are published and no request is made.
        /// </summary>
        public void GetPersistentCoupons() {
            OnCouponRequestCompleted(this, null);
        }
        public void GetCoupons() {
            string tag = $"{this}.GetCoupons";
            try {
                // fetch from remote api for current user
                string culture = "";
                if (_storageService.CurrentCulture.TwoLetterISOLanguageName.Equals("en")) {
                    culture = _storageService.CurrentCulture.Name;
                } else {
                    culture = _storageService.CurrentCulture.TwoLetterISOLanguageName;
                }
                // Without a signed-in user, an empty id is sent.
                if(_appUserService.Data != null) {
                    _api.GetCoupons(_appUserService.Data.Id,culture);
                } else {
                    _api.GetCoupons("",culture);
                }
                
            } catch (Exception ex) {
                Track.Exception(tag, ex);
            }
        }
        /// <summary>
        /// Only starts the request; the count arrives later in OnAvailableRequestCompleted.
        /// </summary>
        public void CheckCoupons() {
            string tag = $"{this}.CheckCoupons";
            try {
                if (_appUserService.Data != null) {
                    _api.HasCoupons(_appUserService.Data.Id);
                } else {
                    _api.HasCoupons("");
                }
            } catch (Exception ex) {
                Track.Exception(tag, ex);
            }
        }

        /// <summary>
        /// Does nothing for anonymous users.
        /// </summary>
        public void TrackCouponView(string couponId) {
            string tag = $"{this}.TrackCouponView";
            try {
                if (_appUserService.Data != null) {
                    _api.SendCouponViewEvent(_appUserService.Data.Id,couponId);
                }
            } catch (Exception ex) {
                Track.Exception(tag, ex);
            }
        }

        void OnCouponRequestCompleted(object sender, CouponDetailsEventArgs e) {
            string tag = $"{this}.OnCouponRequestCompleted";
            try {
                List<CouponDetailsModel> items = new List<CouponDetailsModel>();

                // add persistent if we have any
                if (HasPersistentCoupons) {
                    items.AddRange(_persistentCoupons.Where(c => c.ValidTill >= DateTime.Now));
                }

                // add any coupons passed back with this event
                if (e != null && e.Coupons.Any()) {
                    foreach (VelreVel.AppBackend.Model.CouponDetails coupon in e.Coupons) {
                        items.Add(new CouponDetailsModel(coupon));
                    }
                }

                // The second flag is true exactly when the list has items; for example, 2 valid
                // local coupons plus 3 from the API give 5 items and true.
                if (items.Any()) {
                    MessageBus.Instance.Publish(new CouponsReceivedEvent(items, true, true));
                } else {
                    MessageBus.Instance.Publish(new CouponsReceivedEvent(items, false, true));
                }

            } catch (Exception ex) {
                Track.Exception(tag, ex);
            }
        }
        void OnAvailableRequestCompleted(object sender, CouponsAvailableEventArgs e) {
            string tag = $"{this}.OnAvailableRequestCompleted";
            try {
                // Status is null if Start has not run before the first response.
                if (_status == null) {
                    _status = new CouponCenterStatusModel();
                }
                // Reset first so that a response with no current data publishes only the local
                // count.
                _status.CouponsAvailable = 0;
                if (e != null && e.Current != null) {
                    _status.LastUpdate = e.Current.Timestamp;
                    _status.CouponsAvailable = e.Current.CouponsAvailable;
                }
                if (HasPersistentCoupons) {
                    // For example, 4 reported by the API plus 1 valid local coupon publishes 5.
                    _status.CouponsAvailable += _persistentCoupons.Where(c => c.ValidTill >= DateTime.Now).Count();
                }
                MessageBus.Instance.Publish(new CouponsAvailableEvent(_status.CouponsAvailable, _status.IsMyFamily, false));
            } catch (Exception ex) {
                Track.Exception(tag, ex);
            }
        }

        void OnFinishedLaunching(AppLifecycleEventFinishedLaunching e) {
            string tag = $"{this}.OnFinishedLaunching";
            try {
                CheckCoupons();
            } catch (Exception ex) {
                Track.Exception(tag, ex);
            }
        }
        void OnAppUserUpdatedEvent(AppUserUpdatedEvent e) {
            string tag = $"{this}.OnAppUserUpdatedEvent";
            try {
                // Other user updates leave the availability check alone.
                if (e.IsNewUser || e.IsLogout)
                    CheckCoupons();
            } catch (Exception ex) {
                Track.Exception(tag, ex);
            }
        }

        void SetupPersistentCoupons() {
            string tag = $"{this}.SetupPersistentCoupons";
            try {
                // Starts with an empty list, so HasPersistentCoupons is false until entries are
                // added.
                _persistentCoupons = new List<CouponDetailsModel>();
            } catch (Exception ex) {
                Track.Exception(tag, ex);
            }
        }
    }
}
