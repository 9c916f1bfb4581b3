/*
 * Holds mr and mrs strings without JSON attributes, so by default they match keys with exactly
 * these lowercase names.
 */
namespace Real.StoreInfo.Schemas.old
{
    public class GfPossibleSalutations
    {
        public string mr { get; set; }
        public string mrs { get; set; }
    }

}
