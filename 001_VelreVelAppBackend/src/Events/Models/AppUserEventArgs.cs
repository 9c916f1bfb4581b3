/*
 * Carries the outcome of an app user request. The parameterless constructor leaves RequestedAt at
 * DateTime.MinValue, IsSuccess false, and User and Message null.
 */
using VelreVel.AppBackend.Model;
using System;

namespace VelreVel.AppBackend.Events.Models
{
    public class AppUserEventArgs : EventArgs
    {
        public DateTime RequestedAt { get; set; }
        public AppUser User { get; set; }
        public bool IsSuccess { get; set; }
        public string Message { get; set; }

        public AppUserEventArgs()
        {
            RequestedAt = new DateTime();
        }

        public AppUserEventArgs(DateTime requestedAt, AppUser user)
        {
            RequestedAt = requestedAt;
            User = user;
            IsSuccess = true;
            Message = "Success";
        }

        /// <summary>
        /// User stays null here even when isSuccess is true.
        /// </summary>
        public AppUserEventArgs(DateTime requestedAt, bool isSuccess, string message)
        {
            RequestedAt = requestedAt;
            IsSuccess = isSuccess;
            Message = message;
        }
    }
}
