// Stand-in for Shiny.Jobs (JobInfo, InternetAccess, IJob, IJobManager): the job manager runs a registered job class on demand,
// created through the app's service provider; there is no background scheduler here.
using Microsoft.Extensions.DependencyInjection;

namespace Shiny.Jobs
{
    public enum InternetAccess { None, Any, Unmetered }

    public record JobInfo(string Identifier, Type JobType, bool RunOnForeground = false, Dictionary<string, string> Parameters = null,
        InternetAccess RequiredInternetAccess = InternetAccess.None, bool DeviceCharging = false, bool BatteryNotLow = false,
        bool IsSystemJob = false);

    public interface IJob
    {
        Task Run(JobInfo jobInfo, CancellationToken cancelToken);
    }

    public interface IJobManager
    {
        Task Run(string jobIdentifier, CancellationToken cancelToken = default);
    }

    public class JobManager : IJobManager
    {
        readonly IServiceProvider services;
        readonly IEnumerable<JobInfo> jobs;

        public JobManager(IServiceProvider services, IEnumerable<JobInfo> jobs)
        {
            this.services = services;
            this.jobs = jobs;
        }

        public async Task Run(string jobIdentifier, CancellationToken cancelToken = default)
        {
            var info = jobs.FirstOrDefault(j => j.Identifier == jobIdentifier)
                ?? throw new ArgumentException($"No job registered as '{jobIdentifier}'", nameof(jobIdentifier));
            var job = (IJob)ActivatorUtilities.CreateInstance(services, info.JobType);
            await job.Run(info, cancelToken);
        }
    }
}
