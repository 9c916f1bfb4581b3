/*
 * Refit client declaration for GET feed requests, where bkz fills the route and the date range,
 * plus langCode for the translated variant, fills the query string, with authToken sent as
 * X-API-Authorization.
 */
using VelreVel.AppBackend.Model;
using Refit;

namespace VelreVel.AppBackend.Api.Interfaces;

public interface IFeedApi
{
    [Get("/api/v1/Feed/{bkz}/?dateStart={dateStart}&dateEnd={dateEnd}")]
    Task<ApiResponse<IEnumerable<FeedItem>>> GetFeed([Header("X-API-Authorization")] string authToken, [AliasAs("bkz")]string bkz, [AliasAs("dateStart")] DateTime dateStart, [AliasAs("dateEnd")] DateTime dateEnd);

    [Get("/api/v1/Feed/translated/{bkz}/?dateStart={dateStart}&dateEnd={dateEnd}&langCode={langCode}")]
    Task<ApiResponse<IEnumerable<FeedItem>>> GetTranslatedFeed([Header("X-API-Authorization")] string authToken, [AliasAs("bkz")] string bkz, [AliasAs("dateStart")] DateTime dateStart, [AliasAs("dateEnd")] DateTime dateEnd, [AliasAs("langCode")] string langCode);
}
