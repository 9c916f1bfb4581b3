/*
 * Carries the feed items for a store and date range, plus the request time and a status. Unlike
 * the ad and store results, the failure constructor sets Items to null, and the parameterless
 * constructor leaves every field at its default. Subscribers must check IsSuccess or test Items
 * for null before enumerating.
 */
using VelreVel.AppBackend.Model;
using System;
using System.Collections.Generic;

namespace VelreVel.AppBackend.Events.Models
{
    public class FeedEventArgs : EventArgs
    {
        public string Bkz { get; set; }
        public DateTime DateStart { get; set; }
        public DateTime DateEnd { get; set; }
        public DateTime RequestedAt { get; set; }
        public List<FeedItem> Items { get; set; }
        public bool IsSuccess { get; set; }
        public string Message { get; set; }

        public FeedEventArgs()
        { }

        public FeedEventArgs(string bkz, DateTime dateStart, DateTime dateEnd, DateTime requestedAt, List<FeedItem> items)
        {
            Bkz = bkz;
            DateStart = dateStart;
            DateEnd = dateEnd;
            RequestedAt = requestedAt;
            Items = items;
            IsSuccess = true;
            Message = "OK";
        }

        /// <summary>
        /// Items is null here, even when success is true.
        /// </summary>
        public FeedEventArgs(string bkz, DateTime dateStart, DateTime dateEnd, DateTime requestedAt, bool success, string message)
        {
            Bkz = bkz;
            DateStart = dateStart;
            DateEnd = dateEnd;
            RequestedAt = requestedAt;
            Items = null;
            IsSuccess = success;
            Message = message;
        }
    }
}
