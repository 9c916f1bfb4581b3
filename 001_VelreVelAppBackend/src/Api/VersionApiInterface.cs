/*
 * Declares version queries that return a plain Task, plus SendDeviceInfo, which returns void and
 * so cannot be awaited.
 */
using VelreVel.AppBackend.Api.Interfaces;
using Refit;
using System.Net.Http;
using System.Threading.Tasks;

namespace VelreVel.AppBackend.Api;

public interface VersionApiInterface
{
    Task GetVersions();

    void SendDeviceInfo(Model.DeviceData data);

    Task GetLatestVersion(string appId, string platform);

    Task GetVersion(string versionId);
}
