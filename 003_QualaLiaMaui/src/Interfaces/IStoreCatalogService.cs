/*
 * Declares a Refit client for one catalog endpoint. Get calls it without a week, and GetForWeek
 * adds a week query value, passed on as given.
 */
using System.Threading.Tasks;
using Refit;
using QualaLia.Schemas.Catalog;

namespace QualaLia.Interfaces;

public interface IStoreCatalogService
{
    [Get("/blaetterkatalog/webservice/?pid=YOUR_PID&bkz={bkz}&device=app")]
    Task<ApiResponse<StoreCatalogSchema>> Get([AliasAs("bkz")] string bkz);

    [Get("/blaetterkatalog/webservice/?pid=YOUR_PID&bkz={bkz}&device=app&week={week}")]
    Task<ApiResponse<StoreCatalogSchema>> GetForWeek(
        [AliasAs("bkz")]  string bkz,
        [AliasAs("week")] string week);
}
