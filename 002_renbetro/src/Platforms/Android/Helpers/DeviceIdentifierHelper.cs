// Stands in for the platform code (Platforms/Android/Helpers) that reads the device's advertising identifier.
// This machine has none: the identifier is empty.
namespace renbetro.Platforms.Android.Helpers;

public static class DeviceIdentifierHelper
{
    /// <summary>
    /// Always returns an empty identifier, so callers must cope with having none.
    /// </summary>
    public static string GetIdentifier()
    {
        return string.Empty;
    }
}
