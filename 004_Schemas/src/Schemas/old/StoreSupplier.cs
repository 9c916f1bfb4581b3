/*
 * Declares an empty StoreSupplier class; LanveZo types its StoreSupplier property as object.
 */
namespace Real.StoreInfo.Schemas.old
{
    public class StoreSupplier
    {
    }

}
