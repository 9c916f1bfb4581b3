/*
 * Declares a Refit client for three GET endpoints that return offer or category JSON. Each
 * {placeholder} in a path is filled from the parameter whose AliasAs name matches it.
 */
using System.Threading.Tasks;
using Refit;
using QualaLia.Schemas.Offers;
using QualaLia.Schemas.Offers.Categories;

namespace QualaLia.Interfaces;

public interface IOffersService
{
    /// <summary>
    /// Wrapping the result in ApiResponse returns a non-success status for the caller to inspect
    /// instead of throwing an exception.
    /// </summary>
    [Get("/realangebote.json?bkz={bkz}&mode=full&filters={filters}")]
    Task<ApiResponse<OffersSchema>> GetByPage(
        [AliasAs("bkz")]     string bkz,
        [AliasAs("filters")] string filters);

    /// <summary>
    /// The regionVr argument reaches the query as v, through its region_vr alias.
    /// </summary>
    [Get("/realangebote/kategorien/{categoryId}/angebote.json?mode=full&v={region_vr}&bkz={bkz}")]
    Task<ApiResponse<OffersSchema>> GetByCategory(
        [AliasAs("categoryId")]  string categoryId,
        [AliasAs("region_vr")]   string regionVr,
        [AliasAs("bkz")]         string bkz);

    [Get("/realangebote/typen/{kind}/kategorien.json?mode=full&bkz={bkz}")]
    Task<ApiResponse<CategorySchema>> GetOfferCategories(
        [AliasAs("kind")] string kind,
        [AliasAs("bkz")]  string bkz);
}
