/*
 * Carries the HTTP status code and the untyped response body from a barcode search.
 */
using System.Net;
using EventBus.Maui.Interfaces;

namespace renbetro.Events;

public class BarcodeSearchResultReceivedEvent : IMessage {

	public BarcodeSearchResultReceivedEvent((HttpStatusCode, object) result, bool main)
    {
        Result = result;
        IsOnMainThread = main;
    }

	/// <summary>
	/// The Code and Response element names are applied here. The constructor takes an unnamed
	/// tuple, and it converts to this named form.
	/// </summary>
	public (HttpStatusCode Code, object Response ) Result { get; set; }
	public bool IsOnMainThread { get; set; }

}
