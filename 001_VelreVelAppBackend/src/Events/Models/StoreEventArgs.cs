/*
 * Carries the store information returned for a store key, with a status. Both constructors set
 * Items, and the status constructor gives an empty list. Message is "OK" on success.
 */
using VelreVel.AppBackend.Model;
using System;
using System.Collections.Generic;

namespace VelreVel.AppBackend.Events.Models
{
    public class StoreEventArgs : EventArgs
    {
        public string Bkz { get; set; }
        public List<StoreInfoModel> Items { get; set; }
        public bool IsSuccess { get; set; }
        public string Message { get; set; }

        public StoreEventArgs(string bkz, List<StoreInfoModel> items)
        {
            Bkz = bkz;
            Items = items;
            IsSuccess = true;
            Message = "OK";
        }

        public StoreEventArgs(string bkz, bool success, string message)
        {
            Bkz = bkz;
            Items = new List<StoreInfoModel>();
            IsSuccess = success;
            Message = message;
        }
    }
}
