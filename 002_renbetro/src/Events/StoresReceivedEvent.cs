using System.Collections.ObjectModel;
using EventBus.Maui.Interfaces;
using renbetro.Services.StoreInfo.Models;

namespace renbetro.Events;

/// <summary>
/// Delivers a collection of stores along with a description string.
/// </summary>
public class StoresReceivedEvent : IMessage {

	public StoresReceivedEvent(string desc, ObservableCollection<Store> stores, bool main = false)
    {
        Description = desc;
        Stores = stores;
        IsOnMainThread = main;
    }

	public string Description { get; set; }
    public ObservableCollection<Store> Stores { get; set; }
	public bool IsOnMainThread { get; set; }

}
