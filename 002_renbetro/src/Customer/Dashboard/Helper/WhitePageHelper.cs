/*
 * Resolves the configuration service from the default IoC container on each call and returns the
 * configured live white page URL.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using renbetro.Services.Configuration;

namespace renbetro.Customer.Dashboard.Helper
{
    public static class WhitePageHelper
    {
        public static string GetWhitePageUrl()
        {
            IConfigurationService configurationService = Ioc.Default.GetService<IConfigurationService>();

            return configurationService.Configuration.WhitePage.Live;
        }
    }
}
