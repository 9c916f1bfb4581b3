/*
 * Two kinds; GetOfferCategories takes kind as a string, so a value needs converting.
 */
namespace QualaLia.Schemas.Offers.Categories;

public enum OfferCategoryType
{
    Food,
    NonFood
}
