/*
 * Declares lookups for every store and for one store by bkz, both returning a plain Task.
 */
using VelreVel.AppBackend.Api.Interfaces;
using VelreVel.AppBackend.Model;
using Refit;
using System.Net.Http;
using System.Threading.Tasks;

namespace VelreVel.AppBackend.Api;

public interface StoresApiInterface
{
    Task GetAllStores();

    Task GetStore(string bkz);
}
