/*
 * Plain data holder for a deep link: display title and description, the target URI, an active flag
 * and three key-value strings, with no change notification or behavior.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace renbetro.Services.Models
{
    public class DeepLinkItem
    {
        #region Life Cycle
        public string Title { get; set; }
        public string Description { get; set; }
        public Uri AppLinkUri { get; set; }
        public bool IsLinkActive { get; set; }
        public string KeyValuesContentType { get; set; }
        public string KeyValuesAppName { get; set; }
        public string KeyValuesCompanyName { get; set; }
        #endregion
    }
}
