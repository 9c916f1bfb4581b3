using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Hosting;
using QualaLia;
using Real.StoreInfo;
using VelreVel.AppBackend;
using VelreVel.AppBackend.Api;

namespace renbetro.Tests.Libraries;

/// <summary>Joins the libraries as the app does, and waits for the events they report through.</summary>
static class Lib
{
    /// <summary>001's services, built as MauiProgram builds them (configuration section SharedApiConfig, UseAppBackend).</summary>
    public static T Api<T>(string token = AppFixture.AuthToken)
    {
        // Each call builds a fresh app, so services are never shared between calls and a different
        // token gets its own container.
        var builder = MauiApp.CreateBuilder();
        // The values are added before UseAppBackend so the backend reads this URL and token.
        // EnableSllValidation is off for the test backend.
        builder.Configuration.AddInMemoryCollection(new Dictionary<string, string>
        {
            ["SharedApiConfig:BaseUrl"] = AppFixture.BackendUrl,
            ["SharedApiConfig:AuthToken"] = token,
            ["SharedApiConfig:EnableSllValidation"] = "false"
        });
        builder.UseAppBackend();
        return builder.Build().Services.GetRequiredService<T>();
    }

    /// <summary>Points 003 and 004 at the hosts the remote app config names, as ConfigurationService does.</summary>
    public static async Task PointLibraries()
    {
        // The remote config is keyed by package name and platform, so the hosts depend on the
        // device the tests run on.
        var cfg = await Api<AppConfigApiInterface>().GetConfig(AppInfo.PackageName, DeviceInfo.Platform.ToString());
        CatalogConfig.Instance.OverrideConfig(cfg.CatalogServiceBaseUrl);
        // Only the search host gets "/v4" appended; the store info host is used as given.
        StoreConfig.Instance.OverrideConfig(cfg.StoreInfoServiceBaseUrl, $"{cfg.StoreSearchServiceBaseUrl}/v4");
    }

    /// <summary>
    /// Subscribes to the public handler field <paramref name="field"/> of <paramref name="source"/>, calls, and returns the next event
    /// (raised by <paramref name="from"/> when given: the running app answers the same events with its own API objects).
    /// </summary>
    public static async Task<T> Next<T>(object source, string field, Func<Task> call, object from = null)
    {
        var f = source.GetType().GetField(field);
        // Continuations run asynchronously so the test does not resume inside the library's event
        // raise.
        var raised = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
        // TrySetResult keeps the first matching event; later raises are ignored.
        EventHandler<T> handler = (sender, e) => { if (from == null || sender == from) raised.TrySetResult(e); };
        // Combine keeps the handlers already on the field, such as the app's own.
        f.SetValue(source, Delegate.Combine((Delegate)f.GetValue(source), handler));
        try
        {
            // The handler is attached before the call, so an event raised synchronously inside it
            // is not missed.
            await call();
            // Throws a TimeoutException after 20 s if no matching event comes.
            return await raised.Task.WaitAsync(TimeSpan.FromSeconds(20));
        }
        finally
        {
            // The handler is removed even on timeout, so a later call's events never reach this
            // waiter.
            f.SetValue(source, Delegate.Remove((Delegate)f.GetValue(source), handler));
        }
    }

    public static Task<T> Next<T>(object source, string field, Action call, object from = null) => Next<T>(source, field, () => { call(); return Task.CompletedTask; }, from);

    /// <summary>Waits until a fire-and-forget call has reached the server.</summary>
    public static async Task Until(Func<bool> done)
    {
        // Polls at most 100 times, 100 ms apart, so it waits about 10 s.
        for (int i = 0; i < 100 && !done(); i++) await Task.Delay(100);
        Xunit.Assert.True(done());
    }
}
