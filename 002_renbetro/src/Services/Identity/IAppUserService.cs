/*
 * Declares the held app user, its lookup by OneSignal id, and saving.
 */
using VelreVel.AppBackend.Model;

namespace renbetro.Services.Identity;

public interface IAppUserService
{
    AppUser Data { get; }

    void GetViaOneSignalPlayerId(string playerId);

    void SaveChanges();
}
