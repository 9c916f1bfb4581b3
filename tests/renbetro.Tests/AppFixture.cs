using Backend;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace renbetro.Tests;

/// <summary>
/// Every class in the "app" collection shares one AppFixture, and xUnit runs tests within a
/// collection one at a time, so they all see the same server and app state.
/// </summary>
[CollectionDefinition("app")]
public class AppCollection : ICollectionFixture<AppFixture> { }

/// <summary>
/// Starts the server stand-in once, in this process, on the address the app's settings name; then starts the app once
/// as stubs/Host does (MauiProgram.CreateMauiApp, the Application's window, OnStart).
/// </summary>
public class AppFixture : IDisposable
{
    public const string BackendUrl = BackendServer.DefaultUrl;
    public const string AuthToken = "renbetro-local-token";

    public WebApplication Backend { get; }

    public BackendData Data => Backend.Services.GetRequiredService<BackendData>();

    public MauiApp MauiApp { get; }

    public Application App { get; }

    public Window Window { get; }

    public IServiceProvider Services => MauiApp.Services;

    public AppFixture()
    {
        // This is set before the server or the app starts, so anything that reads it at startup
        // sees it. Each run gets a new, empty temporary directory.
        Environment.SetEnvironmentVariable("RENBETRO_DATA", Directory.CreateTempSubdirectory("renbetro-").FullName);
        // The server starts before the app, so calls made during launch already have something
        // listening.
        Backend = BackendServer.Start(BackendUrl);
        MauiApp = MauiProgram.CreateMauiApp();
        App = Services.GetRequiredService<Application>();
        Window = App.CreateWindowForHost();
        App.SendStart();
        Thread.Sleep(1000); // the app publishes its finished-launching event 500 ms after OnStart
    }

    public T Get<T>() => Services.GetRequiredService<T>();

    public void Dispose()
    {
        // IDisposable is synchronous, so the async stop and dispose are blocked on here.
        Backend.StopAsync().GetAwaiter().GetResult();
        Backend.DisposeAsync().AsTask().GetAwaiter().GetResult();
    }
}
