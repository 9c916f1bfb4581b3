/*
 * Declares three overloads of GetAdsForPosition, each adding one more string argument, and every
 * overload returns a plain Task with no result value.
 */
using VelreVel.AppBackend.Api.Interfaces;
using VelreVel.AppBackend.Model;
using Refit;
using System.Net.Http;
using System.Threading.Tasks;

namespace VelreVel.AppBackend.Api;

public interface AdsApiInterface
{
    Task GetAdsForPosition(string bkz, string position);
    Task GetAdsForPosition(string bkz, string position, string langCode);
    Task GetAdsForPosition(string bkz, string position, string langCode, string packageName);
}
