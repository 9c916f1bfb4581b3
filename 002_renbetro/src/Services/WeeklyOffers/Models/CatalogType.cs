namespace renbetro.Services.WeeklyOffers.Models;

/// <summary>
/// Values are explicit, so integer casts and stored numbers rely on them.
/// </summary>
public enum CatalogType
{
    StoreCatalog = 0, // Selected from MyMarkets
    SpecialCatalog = 1, // Selected from stores map list
}
