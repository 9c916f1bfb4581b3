/*
 * Declares an empty Petrolstation class in the old namespace, separate from Schemas.Petrolstation.
 */
namespace Real.StoreInfo.Schemas.old
{
    public class Petrolstation
    {
    }

}
