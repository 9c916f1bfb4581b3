/*
 * Announces that an app update is available, with a description and its version info.
 */
using EventBus.Maui.Interfaces;
using VelreVel.AppBackend.Model;

namespace renbetro.Events;

public class UpdateAvailableEvent : IMessage
{

	public UpdateAvailableEvent(string desc, VersionInfo versionInfo, bool main)
    {
        Description = desc;
        VersionInfo = versionInfo;
        IsOnMainThread = main;
    }

	public string Description { get; set; }
	public VersionInfo VersionInfo { get; set; }
	public bool IsOnMainThread { get; set; }

}
