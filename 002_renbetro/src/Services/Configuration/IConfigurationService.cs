/*
 * Exposes the settings and an awaitable remote configuration fetch that returns a bool.
 */
using renbetro.Services.Configuration.Models;

namespace renbetro.Services.Configuration {
    public interface IConfigurationService {
        Settings Configuration { get; }

        Task<bool> GetRemoteConfig();
    }
}
