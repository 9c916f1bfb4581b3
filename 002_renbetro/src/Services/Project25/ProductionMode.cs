namespace renbetro.Services.Project25;

/// <summary>
/// The environment the app runs against (StorageService.ProductionMode).
/// </summary>
public enum ProductionMode
{
    /// <summary>
    /// Live is the only member, so it is also the default (zero) value of this enum.
    /// </summary>
    Live
}
