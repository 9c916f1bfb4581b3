// Stand-in for Microsoft.Maui.Hosting.MauiApp and MauiAppBuilder (MAUI Core): a service collection and configuration, built into a MauiApp.
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace Microsoft.Maui.Hosting
{
    public sealed class MauiAppBuilder
    {
        internal MauiAppBuilder() { }

        public IServiceCollection Services { get; } = new ServiceCollection();

        public ConfigurationManager Configuration { get; } = new ConfigurationManager();

        public MauiApp Build()
        {
            // Registers only IConfiguration before building, unlike MAUI, which also registers its
            // core services.
            Services.AddSingleton<IConfiguration>(Configuration);
            var app = new MauiApp(Services.BuildServiceProvider());
            if (Services.Any(d => d.ServiceType == typeof(Controls.Application)))
                MauiApp.Current = app;
            return app;
        }
    }

    public sealed class MauiApp : IDisposable
    {
        internal MauiApp(IServiceProvider services) { Services = services; }

        /// <summary>The running app (the one built with UseMauiApp): pages for routes and templates are created through its services.</summary>
        public static MauiApp Current { get; internal set; }

        public IServiceProvider Services { get; }

        public static MauiAppBuilder CreateBuilder() => new MauiAppBuilder();

        public void Dispose() => (Services as IDisposable)?.Dispose();
    }
}
