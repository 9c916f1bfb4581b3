/*
 * Provides process-wide hubs that the API classes use to report finished requests. ApiEvents is a
 * lazily created singleton holding one object per API area. Each of those objects exposes public
 * EventHandler fields and Raise methods that call the subscribers synchronously on the raising
 * thread. Subscribers attach with += on the fields. Raising with no subscriber does nothing.
 */
using System;

using VelreVel.AppBackend.Model;

namespace VelreVel.AppBackend.Events
{
    /// <summary>
    /// Raised by AdsApi for every ad request outcome: success, no content, offline or failure.
    /// </summary>
    public class AdEvents
    {
        public EventHandler<Models.AdEventArgs> RequestComplete;
        public void RaiseRequestCompleteEvent(object sender, Models.AdEventArgs e)
        {
            // The null-conditional operator reads the delegate field once, so a subscriber removed
            // at the same moment does not cause a null reference.
            RequestComplete?.Invoke(sender, e);
        }
    }

    public class ApiEvents
    {
        private static ApiEvents _instance;
        /// <summary>
        /// The lock makes sure that threads reaching this getter together still create only one
        /// instance. The return can sit outside the lock because _instance is never reset once it
        /// is set.
        /// </summary>
        public static ApiEvents Instance
        {
            get
            {
                lock (_syncroot)
                {
                    if (_instance == null)
                        _instance = new ApiEvents();
                }
                return _instance;
            }
        }

        public VersionApiEvents Version { get; }
        public PushApiEvents Push { get; }
        public FeedApiEvents Feed { get; }
        public CouponApiEvents Coupon { get; }
        public AppUserApiEvents AppUser { get; }
        public AdEvents Advertisements { get; }
        /// <summary>
        /// Unlike the other areas, Stores has a setter. Assigning a new StoreEvents drops every
        /// handler attached to the old one.
        /// </summary>
        public StoreEvents Stores { get; set; }
        public NoticeApiEvents AppNotice { get; }

        /// <summary>
        /// The constructor is private, so the only instance comes from Instance. It creates every
        /// area object up front, so none of these properties is null.
        /// </summary>
        private ApiEvents()
        {
            Advertisements = new AdEvents();
            AppUser = new AppUserApiEvents();
            Feed = new FeedApiEvents();
            Coupon = new CouponApiEvents();
            Push = new PushApiEvents();
            Stores = new StoreEvents();
            Version = new VersionApiEvents();
            AppNotice = new NoticeApiEvents();
        }

        /// <summary>
        /// Static field initializers run before the first static member access, so _syncroot exists
        /// before Instance first locks on it.
        /// </summary>
        private static object _syncroot = new object();
    }

    /// <summary>
    /// Both events carry AppUserEventArgs. Which one fires depends on the raising code, not on this
    /// class.
    /// </summary>
    public class AppUserApiEvents
    {
        public EventHandler<Models.AppUserEventArgs> RequestComplete;
        public EventHandler<Models.AppUserEventArgs> OperationComplete;

        public void RaiseRequestCompleteEvent(object sender, Models.AppUserEventArgs e)
        {
            RequestComplete?.Invoke(sender, e);
        }
        public void RaiseOperationCompleteEvent(object sender, Models.AppUserEventArgs e)
        {
            OperationComplete?.Invoke(sender, e);
        }
    }

    public class CouponApiEvents
    {
        public EventHandler<Models.CouponDetailsEventArgs> RequestComplete;
        public EventHandler<Models.CouponsAvailableEventArgs> AvailableRequestComplete;

        public void RaiseRequestCompleteEvent(object sender, Models.CouponDetailsEventArgs e)
        {
            RequestComplete?.Invoke(sender, e);
        }
        public void RaiseAvailableRequestCompleteEvent(object sender, Models.CouponsAvailableEventArgs e)
        {
            AvailableRequestComplete?.Invoke(sender, e);
        }
    }

    public class FeedApiEvents
    {
        public EventHandler<Models.FeedEventArgs> RequestComplete;

        public void RaiseRequestCompleteEvent(object sender, Models.FeedEventArgs e)
        {
            RequestComplete?.Invoke(sender, e);
        }
    }

    public class NoticeApiEvents
    {
        public EventHandler<Models.AppNoticeEventArgs> RequestComplete;

        public void RaiseRequestCompleteEvent(object sender, Models.AppNoticeEventArgs e)
        {
            RequestComplete?.Invoke(sender, e);
        }
    }

    public class PushApiEvents
    {
        public EventHandler<Models.PushUserReceivedEventArgs> PushUserReceived;
        public void RaisePushUserReceivedEvent(object sender, Models.PushUserReceivedEventArgs e)
        {
            PushUserReceived?.Invoke(sender, e);
        }
    }

    public class StoreEvents
    {
        public EventHandler<Models.StoreEventArgs> RequestComplete;
        public void RaiseRequestCompleteEvent(object sender, Models.StoreEventArgs e)
        {
            RequestComplete?.Invoke(sender, e);
        }
    }

    /// <summary>
    /// There are three separate channels: latest version, a specific requested version, and the
    /// full version list.
    /// </summary>
    public class VersionApiEvents
    {
        public EventHandler<Models.VersionReceivedEventArgs> LatestVersionReceived;
        public EventHandler<Models.VersionReceivedEventArgs> RequestedVersionReceived;
        public EventHandler<Models.VersionListReceivedEventArgs> VersionListReceived;

        public void RaiseLatestVersionReceivedEvent(object sender, Models.VersionReceivedEventArgs e)
        {
            LatestVersionReceived?.Invoke(sender, e);
        }

        public void RaiseRequestedVersionReceivedEvent(object sender, Models.VersionReceivedEventArgs e)
        {
            RequestedVersionReceived?.Invoke(sender, e);
        }

        public void RaiseVersionListReceivedEvent(object sender, Models.VersionListReceivedEventArgs e)
        {
            VersionListReceived?.Invoke(sender, e);
        }
    }
}
