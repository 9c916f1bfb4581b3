/*
 * Carries the coupon availability response and a status. Current is non-null only when the success
 * constructor is given a response. The parameterless constructor leaves RequestedAt at
 * DateTime.MinValue and IsSuccess false.
 */
using VelreVel.AppBackend.Model;
using System;

namespace VelreVel.AppBackend.Events.Models
{
    public class CouponsAvailableEventArgs : EventArgs
    {
        public DateTime RequestedAt { get; set; }
        public CouponsAvailableResponse Current { get; set; }
        public bool IsSuccess { get; set; }
        public string Message { get; set; }

        public CouponsAvailableEventArgs()
        {
            RequestedAt = new DateTime();
            Current = null;
        }

        public CouponsAvailableEventArgs(DateTime requestedAt, CouponsAvailableResponse response)
        {
            RequestedAt = requestedAt;
            Current = response;
            IsSuccess = true;
            Message = "Success";
        }

        /// <summary>
        /// Current is always null here, whatever isSuccess says.
        /// </summary>
        public CouponsAvailableEventArgs(DateTime requestedAt, bool isSuccess, string message)
        {
            RequestedAt = requestedAt;
            Current = null;
            IsSuccess = isSuccess;
            Message = message;
        }
    }
}
