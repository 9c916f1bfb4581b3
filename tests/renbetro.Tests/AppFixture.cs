using Backend;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace renbetro.Tests;

[CollectionDefinition("app")]
public class AppCollection : ICollectionFixture<AppFixture> { }

/// <summary>Starts the server stand-in once, in this process, on the address the app's settings name.</summary>
public class AppFixture : IDisposable
{
    public const string BackendUrl = "http://127.0.0.1:5080";
    public const string AuthToken = "renbetro-local-token";

    public WebApplication Backend { get; }

    public BackendData Data => Backend.Services.GetRequiredService<BackendData>();

    public AppFixture()
    {
        Environment.SetEnvironmentVariable("RENBETRO_DATA", Directory.CreateTempSubdirectory("renbetro-").FullName);
        Backend = BackendServer.Start(BackendUrl);
    }

    public void Dispose()
    {
        Backend.StopAsync().GetAwaiter().GetResult();
        Backend.DisposeAsync().AsTask().GetAwaiter().GetResult();
    }
}
