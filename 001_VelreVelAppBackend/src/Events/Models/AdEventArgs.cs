/*
 * Carries the result of an ad request for a store and position. The success constructor fixes
 * Message to "OK". The status constructor always supplies an empty list, so Items is never null
 * after either constructor.
 */
using VelreVel.AppBackend.Model;
using System;
using System.Collections.Generic;

namespace VelreVel.AppBackend.Events.Models
{
    public class AdEventArgs : EventArgs
    {
        public string Bkz { get; set; }
        public string Position { get; set; }
        public List<AdvertisementModel> Items { get; set; }
        public bool IsSuccess { get; set; }
        public string Message { get; set; }

        public AdEventArgs(string bkz, string position, List<AdvertisementModel> items)
        {
            Bkz = bkz;
            Position = position;
            Items = items;
            IsSuccess = true;
            Message = "OK";
        }

        /// <summary>
        /// AdsApi also calls this constructor with success set to true, for OK responses that
        /// contain no ads.
        /// </summary>
        public AdEventArgs(string bkz, string position, bool success, string message)
        {
            Bkz = bkz;
            Position = position;
            Items = new List<AdvertisementModel>();
            IsSuccess = success;
            Message = message;
        }
    }
}
