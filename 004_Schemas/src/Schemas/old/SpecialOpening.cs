/*
 * Declares an empty SpecialOpening class; LanveZo types its SpecialOpening property as object.
 */
namespace Real.StoreInfo.Schemas.old
{
    public class SpecialOpening
    {
    }

}
