// Stand-in for CommunityToolkit.Maui's AppBuilderExtensions.UseMauiCommunityToolkit and its ServiceCollectionExtensions
// (AddTransient/AddSingleton<TView, TViewModel>, AddTransientWithShellRoute): register view and view model, and the route.
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Hosting;

namespace CommunityToolkit.Maui
{
    public static class AppBuilderExtensions
    {
        /// <summary>
        /// Returns the builder unchanged, whereas the toolkit's version registers its handlers and
        /// services on the builder.
        /// </summary>
        public static MauiAppBuilder UseMauiCommunityToolkit(this MauiAppBuilder builder) => builder;
    }

    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddTransient<TView, TViewModel>(this IServiceCollection services)
            where TView : BindableObject where TViewModel : class
            => services.AddTransient<TView>().AddTransient<TViewModel>();

        public static IServiceCollection AddSingleton<TView, TViewModel>(this IServiceCollection services)
            where TView : BindableObject where TViewModel : class
            => services.AddSingleton<TView>().AddSingleton<TViewModel>();

        public static IServiceCollection AddTransientWithShellRoute<TView>(this IServiceCollection services, string route)
            where TView : NavigableElement
        {
            services.AddTransient<TView>();
            Routing.RegisterRoute(route, typeof(TView));
            return services;
        }

        public static IServiceCollection AddTransientWithShellRoute<TView, TViewModel>(this IServiceCollection services, string route)
            where TView : NavigableElement where TViewModel : class
        {
            services.AddTransient<TView>();
            if (!typeof(TViewModel).IsAbstract) services.AddTransient<TViewModel>(); // an abstract view model can't be created: only the view is
            Routing.RegisterRoute(route, typeof(TView));
            return services;
        }
    }
}
