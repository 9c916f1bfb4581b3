/*
 * Reports whether the collection view should be scrollable after the bottom sheet moves.
 */
using EventBus.Maui.Interfaces;

namespace renbetro.Events;

public class BottomSheetPositionChangedEvent : IMessage
{

	public BottomSheetPositionChangedEvent(bool isScrollable, bool main)
    {
        isCollectionViewScrollable = isScrollable;
        IsOnMainThread = main;
    }

	public bool isCollectionViewScrollable { get; set; }
	public bool IsOnMainThread { get; set; }

}
