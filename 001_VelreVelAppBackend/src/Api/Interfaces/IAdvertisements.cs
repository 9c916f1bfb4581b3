/*
 * Refit client declaration that posts an AdRequest to /api/v1/Ads and sends authToken in the
 * X-API-Authorization header.
 */
using VelreVel.AppBackend.Model;
using Refit;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace VelreVel.AppBackend.Api.Interfaces;

public interface IAdvertisements
{
    [Post("/api/v1/Ads")]
    Task<ApiResponse<List<AdvertisementModel>>> RequestAds([Header("X-API-Authorization")] string authToken, [Body] AdRequest body);
}
