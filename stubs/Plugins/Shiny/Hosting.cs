// Stand-in for Shiny's hosting and registration (MauiAppBuilder.UseShiny, services.AddJob, services.AddGeofencing<TDelegate>),
// with AccessState and Distance from the Shiny core namespace.
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Maui.Hosting;
using Shiny.Jobs;
using Shiny.Locations;

namespace Shiny
{
    public enum AccessState { Unknown, Denied, Available }

    public class Distance
    {
        public Distance(double kilometers) { TotalKilometers = kilometers; }

        public double TotalKilometers { get; }
        public double TotalMeters => TotalKilometers * 1000d;

        public static Distance FromKilometers(double kilometers) => new(kilometers);
        public static Distance FromMeters(double meters) => new(meters / 1000d);
    }

    public static class MauiAppBuilderExtensions
    {
        public static MauiAppBuilder UseShiny(this MauiAppBuilder builder) => builder;
    }

    public static class ServiceCollectionExtensions
    {
        /// <summary>Registers the job; IJobManager.Run(identifier) runs it.</summary>
        public static IServiceCollection AddJob(this IServiceCollection services, JobInfo jobInfo)
        {
            ArgumentNullException.ThrowIfNull(jobInfo);
            services.AddSingleton(jobInfo);
            services.TryAddSingleton<IJobManager, JobManager>();
            return services;
        }

        /// <summary>Registers the geofence manager, the GPS it reads and the delegate that hears entries and exits.</summary>
        public static IServiceCollection AddGeofencing<TDelegate>(this IServiceCollection services) where TDelegate : class, IGeofenceDelegate
        {
            services.AddSingleton<IGeofenceDelegate, TDelegate>();
            services.TryAddSingleton<IGeofenceManager, GeofenceManager>();
            services.TryAddSingleton<IGpsManager, GpsManager>();
            return services;
        }
    }
}
