/*
 * Holds one process-wide flag, reached through a lazily created single instance. The coupon center
 * page sets it before leaving for an in-app browser link, and its disappearance handler reads and
 * clears it.
 */
namespace renbetro.Features.CouponCenter.Helpers
{
    public class NavigationHelper
    {
        private static object _syncroot = new object();
        private static NavigationHelper _instance;

        public static NavigationHelper Instance
        {
            get
            {
                // The null check runs inside the lock, so concurrent first reads create only one
                // instance.
                lock (_syncroot)
                {
                    if (_instance == null)
                    {
                        _instance = new NavigationHelper();
                    }
                }

                return _instance;
            }
        }

        public bool IsNavigatingInternal
        {
            get { return _isNavigatingInternal; }
            set { _isNavigatingInternal = value; }
        }

        private bool _isNavigatingInternal;

        private NavigationHelper()
        {
        }
    }
}
