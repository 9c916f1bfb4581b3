/*
 * Declares lookups for offers, for categories and for offers in one category, each yielding a
 * nullable schema, and categories are chosen by an OfferCategoryType enum rather than a string.
 */
using VelreVel.AppBackend.Model;
using Refit;
using QualaLia.Schemas.Offers;
using QualaLia.Schemas.Offers.Categories;
using System.Net.Http;
using System.Threading.Tasks;

namespace VelreVel.AppBackend.Api;

public interface OffersApiInterface
{
    Task<OffersSchema?> GetOffers(string bkz, int page, string langCode);

    Task<CategorySchemaModel?> GetCategories(OfferCategoryType type, string bkz, string langCode);

    Task<OffersSchema?> GetOffersByCategory(string categoryId, string bkz, string langCode);
}
