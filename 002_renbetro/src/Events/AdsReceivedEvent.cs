/*
 * Wraps the ad data received from the backend, together with the main-thread flag.
 */
using EventBus.Maui.Interfaces;
using VelreVel.AppBackend.Events.Models;

namespace renbetro.Events;

public class AdsReceivedEvent : IMessage
{

	public AdsReceivedEvent(AdEventArgs adsReceivedData, bool main)
    {
        AdsReceivedData = adsReceivedData;
        IsOnMainThread = main;
    }

	public AdEventArgs AdsReceivedData { get; set; }
	public bool IsOnMainThread { get; set; }
}
