/*
 * Declares push-user get, add, update and delete calls plus a OneSignal send, and DeletePushUser
 * takes both an id and the user data.
 */
using Refit;
using System.Net.Http;
using System.Threading.Tasks;

namespace VelreVel.AppBackend.Api;

public interface PushApiInterface
{
    Task GetPushUser(string id);

    Task AddPushUser(Model.RegisteredPushUser data);

    Task UpdatePushUser(string id, Model.RegisteredPushUser data);

    Task DeletePushUser(string id, Model.RegisteredPushUser data);

    // one signal push notification functions
    Task SendViaOneSignal(Model.OneSignalUserNotificationModel data);
}
