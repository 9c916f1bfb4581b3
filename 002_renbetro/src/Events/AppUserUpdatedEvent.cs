using EventBus.Maui.Interfaces;

namespace renbetro.Events;

/// <summary>
/// Event notifying of a change of the user.
/// </summary>
public class AppUserUpdatedEvent : IMessage {

	/// <summary>
	/// newUser and logout are independent flags; nothing here stops both being true together.
	/// </summary>
	public AppUserUpdatedEvent(bool newUser, bool logout, bool mainThread)
    {
        IsNewUser = newUser;
        IsLogout = logout;
        IsOnMainThread = mainThread;
    }

    public bool IsNewUser { get; set; }
	public bool IsLogout { get; set; }
    public bool IsOnMainThread { get; set; }

}
