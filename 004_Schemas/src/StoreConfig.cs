/*
 * Holds the two base URLs for the whole process, one for store information and one for store
 * search. The singleton is created on first use with built-in defaults. Both services read these
 * URLs anew on each request, so an override affects every later request.
 */
namespace Real.StoreInfo
{
    public class StoreConfig
    {
        #region Singleton Creation
        static readonly object _syncroot = new object();
        static StoreConfig _instance;

        public static StoreConfig Instance
        {
            get
            {
                // The lock ensures that only one instance is created when several threads read
                // Instance at the same time.
                lock (_syncroot)
                {
                    if (_instance == null)
                    {
                        _instance = new StoreConfig();
                    }
                }
                return _instance;
            }
        }
        #endregion

        private string _infoBaseUrl;
        public string InfoBaseUrl { get { return _infoBaseUrl; } }

        private string _searchBaseUrl;
        public string SearchBaseUrl { get { return _searchBaseUrl; } }

        private StoreConfig()
        {
            _infoBaseUrl = "https://www.shopinfo.example";
            _searchBaseUrl = "https://webservices.shopinfo.example/v4";
        }

        /// <summary>
        /// Both values are stored as given, so a caller that wants to change only one URL must pass
        /// the current value of the other.
        /// </summary>
        public void OverrideConfig(string infoBaseUrl, string searchBaseUrl)
        {
            _infoBaseUrl = infoBaseUrl;
            _searchBaseUrl = searchBaseUrl;
        }
    }
}
