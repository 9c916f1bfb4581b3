using Real.StoreInfo.Schemas;
using Refit;
using System.Threading.Tasks;

namespace Real.StoreInfo.Interfaces
{
    /// <summary>
    /// The bkz argument fills the {bkz} placeholder in the query string through its AliasAs name.
    /// </summary>
    public interface IStoreInformationService
    {
        /// <summary>
        /// Gets store details
        /// </summary>
        /// <param name="bkz">Store BKZ</param>
        [Get("/webservices/storeInformation?bkz={bkz}")]
        Task<ApiResponse<StoreInformationJSON>> GetStore([AliasAs("bkz")] string bkz);
    }
}
