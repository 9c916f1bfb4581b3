/*
 * Store defines only a public parameterless constructor and holds no data.
 */
namespace Real.StoreInfo.Schemas
{
    public class Store
    {
        public Store()
        { }
    }
}
