// Stand-in for the servers the app talks to, in one process: the app backend (/api/v1), the catalogue host, the store-info
// and store-search hosts (/v4) and the barcode lookup. Default address http://127.0.0.1:5080 (--urls or ASPNETCORE_URLS override it).
namespace Backend;

public static class BackendServer
{
    public const string DefaultUrl = "http://127.0.0.1:5080";

    /// <summary>Builds the server from command-line arguments (as `dotnet run` passes them).</summary>
    public static WebApplication Create(string[] args)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions
        {
            Args = args,
            ContentRootPath = Path.GetDirectoryName(typeof(BackendServer).Assembly.Location)
        });
        if (string.IsNullOrEmpty(builder.Configuration["urls"]))
            builder.WebHost.UseUrls(DefaultUrl);
        builder.Services.AddSingleton<BackendData>();
        var app = builder.Build();
        var data = app.Services.GetRequiredService<BackendData>();
        AppBackendRoutes.Map(app, data, app.Configuration["AuthToken"]);
        CatalogRoutes.Map(app, data);
        StoreRoutes.Map(app, data);
        ProductRoutes.Map(app, data);
        return app;
    }

    /// <summary>Starts the server in this process on the given address (for tests).</summary>
    public static WebApplication Start(string url)
    {
        var app = Create(["--urls", url]);
        app.StartAsync().GetAwaiter().GetResult();
        return app;
    }
}
