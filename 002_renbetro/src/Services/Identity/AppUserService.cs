/*
 * Keeps the backend app user in Data, loaded by OneSignal player id and written back on
 * SaveChanges. Requests run through the API object, and their results come back on the shared
 * AppUser RequestComplete event. Only a successful answer that carries a user and comes from this
 * service's own API instance replaces Data. Each replacement publishes AppUserUpdatedEvent.
 */
using EventBus.Maui;
using renbetro.Events;
using VelreVel.AppBackend.Api;
using VelreVel.AppBackend.Events;
using VelreVel.AppBackend.Events.Models;
using VelreVel.AppBackend.Model;

namespace renbetro.Services.Identity;

/// <summary>
/// The app user of the backend: found by the OneSignal player id, created or updated on SaveChanges.
/// </summary>
public class AppUserService : IAppUserService
{
    readonly AppUserApiInterface _api;

    public AppUser Data { get; private set; }

    public AppUserService(AppUserApiInterface appUserApi)
    {
        _api = appUserApi;
        ApiEvents.Instance.AppUser.RequestComplete += OnAppUserRequestCompleted;
    }

    public void GetViaOneSignalPlayerId(string playerId)
    {
        string tag = $"{this}.GetViaOneSignalPlayerId";
        try
        {
            if (string.IsNullOrEmpty(playerId))
            {
                return;
            }

            _api.RequestUser(RequestType.OneSignal, playerId);
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }

    public void SaveChanges()
    {
        string tag = $"{this}.SaveChanges";
        try
        {
            if (Data == null)
            {
                return;
            }

            // A user without an id has no backend record yet, so it is created; otherwise it is
            // updated.
            if (string.IsNullOrEmpty(Data.Id))
            {
                _api.CreateUser(Data);
            }
            else
            {
                _api.UpdateUser(Data);
            }
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }

    void OnAppUserRequestCompleted(object sender, AppUserEventArgs e)
    {
        string tag = $"{this}.OnAppUserRequestCompleted";
        try
        {
            if (sender != _api || e == null || !e.IsSuccess || e.User == null)
            {
                Track.Info(tag, e?.Message);
                return;
            }

            // A user counts as new when nothing was held or the id changed, e.g. Data with an
            // empty id answered by a user that has an id.
            bool isNewUser = Data == null || Data.Id != e.User.Id;
            Data = e.User;
            MessageBus.Instance.Publish(new AppUserUpdatedEvent(isNewUser, false, false));
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }
}
