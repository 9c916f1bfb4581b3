/*
 * Declares user lookup, request, create and update calls that each return a plain Task, next to a
 * settable, nullable UserData property that holds an AppUser as shared state.
 */
using VelreVel.AppBackend.Api.Interfaces;
using VelreVel.AppBackend.Model;
using Refit;
using System.Net.Http;
using System.Threading.Tasks;

namespace VelreVel.AppBackend.Api;

public interface AppUserApiInterface
{
    public AppUser? UserData { get; set; }

    Task GetUserById(string id);

    Task GetUserByAccountNumber(string number);

    Task RequestUser(RequestType reqType, string number);

    Task CreateUser(AppUser user);

    Task UpdateUser(AppUser user);
}
