// Stand-in for the MAUI Core/Controls hosting extensions: UseMauiApp, ConfigureFonts, ConfigureMauiHandlers,
// ConfigureLifecycleEvents, UseMauiCompatibility, and the handler types the app registers (nothing is rendered).
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Hosting;

namespace Microsoft.Maui.Hosting
{
    public static class MauiAppBuilderExtensions
    {
        public static MauiAppBuilder ConfigureFonts(this MauiAppBuilder builder, Action<IFontCollection> configureDelegate)
        {
            configureDelegate?.Invoke(FontCollection.Instance);
            return builder;
        }

        public static MauiAppBuilder ConfigureMauiHandlers(this MauiAppBuilder builder, Action<IMauiHandlersCollection> configureDelegate)
        {
            configureDelegate?.Invoke(HandlersCollection.Instance);
            return builder;
        }
    }

    /// <summary>The fonts the app registered (alias -> file); there is no text rendering.</summary>
    public sealed class FontCollection : IFontCollection
    {
        internal static readonly FontCollection Instance = new();
        public Dictionary<string, string> Fonts { get; } = new();
        public IFontCollection AddFont(string filename, string alias = null) { Fonts[alias ?? filename] = filename; return this; }
    }

    public sealed class HandlersCollection : IMauiHandlersCollection
    {
        internal static readonly HandlersCollection Instance = new();
        public Dictionary<Type, Type> Handlers { get; } = new();
        public IMauiHandlersCollection AddHandler(Type viewType, Type handlerType) { Handlers[viewType] = handlerType; return this; }
    }
}

namespace Microsoft.Maui.Controls.Hosting
{
    public static class AppHostBuilderExtensions
    {
        /// <summary>Registers the app class as the Application singleton (the host resolves `Application`).</summary>
        public static MauiAppBuilder UseMauiApp<TApp>(this MauiAppBuilder builder) where TApp : Application
        {
            builder.Services.AddSingleton<TApp>();
            builder.Services.AddSingleton<Application>(sp => sp.GetRequiredService<TApp>());
            return builder;
        }
    }
}

namespace Microsoft.Maui.Handlers
{
    public class SearchBarHandler { }
    public class HybridWebViewHandler { }
}

namespace Microsoft.Maui.LifecycleEvents
{
    public interface ILifecycleBuilder { }

    public static class AppHostBuilderExtensions
    {
        sealed class LifecycleBuilder : ILifecycleBuilder { }

        public static Hosting.MauiAppBuilder ConfigureLifecycleEvents(this Hosting.MauiAppBuilder builder, Action<ILifecycleBuilder> configureDelegate)
        {
            configureDelegate?.Invoke(new LifecycleBuilder());
            return builder;
        }
    }
}

namespace Microsoft.Maui.Controls.Compatibility.Hosting
{
    public static class AppHostBuilderExtensions
    {
        public static Maui.Hosting.MauiAppBuilder UseMauiCompatibility(this Maui.Hosting.MauiAppBuilder builder) => builder;
    }
}

namespace Microsoft.Maui.Controls.Compatibility
{
    /// <summary>The legacy RelativeLayout: a plain layout here (its constraints are not evaluated, nothing is laid out).</summary>
    public class RelativeLayout : Layout { }
}

namespace Microsoft.Maui.Controls.Compatibility.Platform.Android
{
    /// <summary>The Android app index: keeps the links the app registers.</summary>
    public sealed class AndroidAppIndexProvider : IAppIndexingProvider
    {
        public AndroidAppIndexProvider(object context) { }
        public IAppLinks AppLinks { get; } = new AppLinkRegistry();
    }
}
