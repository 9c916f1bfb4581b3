/*
 * Selects the kind of user request, where OnlineRegistration is 0 and OneSignal is 1.
 */
namespace VelreVel.AppBackend.Model
{
    public enum RequestType
    {
        OnlineRegistration, 
        OneSignal
    }
}
