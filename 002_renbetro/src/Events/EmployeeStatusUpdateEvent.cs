using EventBus.Maui.Interfaces;

namespace renbetro.Events;

/// <summary>
/// Event notifying of a change to the verification status of employees of a market chain.
/// </summary>
public class EmployeeStatusUpdateEvent : IMessage {

    public EmployeeStatusUpdateEvent(bool isVerified, bool mainThread)
    {
        IsOnMainThread = mainThread;
        IsVerified = isVerified;
    }

    /// <summary>
    /// Get-only, unlike most events here, so both values are fixed once constructed.
    /// </summary>
    public bool IsOnMainThread { get; }
    public bool IsVerified { get; }

}
