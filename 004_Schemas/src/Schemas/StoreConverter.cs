/*
 * StoreConverter defines only a public parameterless constructor and has no conversion members.
 */
namespace Real.StoreInfo.Schemas
{
    public class StoreConverter
    {
        public StoreConverter()
        { }
    }
}
