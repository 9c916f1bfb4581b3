/*
 * Unknown is the first member, so default(GeofenceState) is Unknown.
 */
namespace VelreVel.AppBackend.Model;

public enum GeofenceState
{
    Unknown,
    Entered,
    Exited,
    Linger
};
