// Stand-in for Microsoft.Maui.Hosting.MauiAppBuilder (MAUI Core): a service collection and configuration, built into a MauiApp.
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Microsoft.Maui.Hosting
{
    public sealed class MauiAppBuilder
    {
        internal MauiAppBuilder() { }

        public IServiceCollection Services { get; } = new ServiceCollection();

        public ConfigurationManager Configuration { get; } = new ConfigurationManager();
    }
}
