using VelreVel.AppBackend.Model;
using System;

namespace VelreVel.AppBackend.Events.Models
{
    /// <summary>
    /// Contains the result of a URL request for the <see cref="AppNoticeModel"/> object
    /// </summary>
    public class AppNoticeEventArgs : EventArgs
    {
        /// <summary>
        /// A flag indicating if the platform/app has an active notification
        /// </summary>
        public bool IsAvailable { get; set; }
        /// <summary>
        /// If <see cref="IsAvailable"/> is true, then this contains an object with the notice properties and information, else null.
        /// </summary>
        public AppNoticeModel Notice { get; set; }
        /// <summary>
        /// Stored as passed; neither constructor reads the clock.
        /// </summary>
        public DateTime RequestedAt { get; set; }

        /// <summary>
        /// Constructor for the Event Arguments
        /// </summary>
        /// <param name="available">Indicates whether the <see cref="Notice"/> is available</param>
        /// <param name="requestedAt">When the request was made to the web service</param>
        public AppNoticeEventArgs(bool available, DateTime requestedAt)
        {
            IsAvailable = available;
            // Notice is null here even when available is true. Use the three-argument constructor
            // to supply a notice.
            Notice = null;
            RequestedAt = requestedAt;
        }

        /// <summary>
        /// Constructor for the Event Arguments
        /// </summary>
        /// <param name="available">Indicates whether the <see cref="Notice"/> is available</param>
        /// <param name="notice">Object that could contain notice information</param>
        /// <param name="requestedAt">When the request was made to the web service</param>
        public AppNoticeEventArgs(bool available, AppNoticeModel notice, DateTime requestedAt)
        {
            // available and notice are stored as given. Nothing checks that notice is non-null
            // when available is true.
            IsAvailable = available;
            Notice = notice;
            RequestedAt = requestedAt;
        }
    }
}
