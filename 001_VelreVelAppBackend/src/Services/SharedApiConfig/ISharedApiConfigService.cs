/*
 * Exposes read-only AuthToken, BaseUrl and EnableSllValidation settings, and implementations
 * decide where the values come from.
 */
namespace VelreVel.AppBackend.Services.SharedApiConfig;

public interface ISharedApiConfigService
{
    public string AuthToken { get; }
    public string BaseUrl { get; }
    public bool EnableSllValidation { get; }
}
