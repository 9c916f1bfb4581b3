/*
 * Two values that CatalogModel's Kind property uses to tell catalogs apart.
 */
namespace QualaLia.Models;

public enum CatalogType
{
    StoreCatalog,
    SpecialCatalog
}
