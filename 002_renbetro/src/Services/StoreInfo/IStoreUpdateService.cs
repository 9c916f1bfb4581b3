using Real.StoreInfo;

namespace renbetro.Services.StoreInfo
{
    /// <summary>
    /// This service is responsible to
    /// look for store updates for my markets
    /// </summary>
    public interface IStoreUpdateService
    {
        /// <summary>
        /// Has updates of my markets
        /// </summary>
        bool HasUpdates { get; }
        /// <summary>
        /// Load updates for my markets
        /// </summary>
        void LoadUpdates();

        /// <summary>
        /// Get the update for a store
        /// </summary>
        /// <param name="bkz">the store</param>
        void GetUpdateForStore(string bkz);

        /// <summary>
        /// Check if the store has no offers
        /// </summary>
        /// <param name="bkz">the store</param>
        /// <returns>true if the store has no offers</returns>
        bool StoreWithoutOffers(string bkz);

        /// <summary>
        /// Check if the market is closed
        /// </summary>
        /// <param name="bkz">the store</param>
        /// <returns>true if the store is closed</returns>
        bool StoreIsClosed(string bkz);
    }
}
