/*
 * Reports how many coupons are available and whether that count is for the family scope.
 */
using EventBus.Maui.Interfaces;

namespace renbetro.Events;

public class CouponsAvailableEvent : IMessage
{

	public CouponsAvailableEvent(long count, bool myFamily, bool main)
    {
        CouponsAvailable = count;
        IsMyFamily = myFamily;
        IsOnMainThread = main;
    }

	public bool IsMyFamily { get; set; }
	/// <summary>
	/// A long count, so the value is not limited to the int range.
	/// </summary>
	public long CouponsAvailable { get; set; }
	public bool IsOnMainThread { get; set; }

}
