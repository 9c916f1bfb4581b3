/*
 * Declares GetNotice for an app id and a platform, returning a plain Task.
 */
using Refit;
using System.Net.Http;
using System.Threading.Tasks;

namespace VelreVel.AppBackend.Api;

public interface NoticeApiInterface
{
    Task GetNotice(string appId, string platform);
}
