/*
 * Declares GetConfig, which takes an app id and a platform and asynchronously yields an
 * AppConfigModel.
 */
using VelreVel.AppBackend.Api.Interfaces;
using VelreVel.AppBackend.Model;
using Refit;
using System.Net.Http;
using System.Threading.Tasks;

namespace VelreVel.AppBackend.Api;

public interface AppConfigApiInterface
{
    Task<AppConfigModel> GetConfig(string appId, string platform);
}
