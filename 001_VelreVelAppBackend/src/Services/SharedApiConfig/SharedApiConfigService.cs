/*
 * Reads the SharedApiConfig section once when constructed and exposes its three values read-only.
 * As a singleton, it keeps one set of values for the app's lifetime.
 */
using RenbeTro.BaseApi.Abstractions;
using Microsoft.Extensions.Configuration;
using VelreVel.AppBackend.Services.SharedApiConfig.Models;

namespace VelreVel.AppBackend.Services.SharedApiConfig;

public class SharedApiConfigService : BaseComponent, ISharedApiConfigService
{
    public string AuthToken => _authToken;
    public string BaseUrl => _baseUrl;
    public bool EnableSllValidation => _enableSllValidation;

    private string _authToken;
    private string _baseUrl;
    private bool _enableSllValidation;

    public SharedApiConfigService(IConfiguration config)
    {
        // GetRequiredSection throws if the section is missing, so this service cannot be built
        // without it.
        Models.SharedApiConfig _config = config.GetRequiredSection(nameof(Models.SharedApiConfig)).Get<Models.SharedApiConfig>();

        // The token is stored after Base64Encode, so AuthToken returns the encoded form, not the
        // configured text.
        _authToken = Base64Encode(_config.AuthToken);
        _baseUrl = _config.BaseUrl;
        _enableSllValidation = _config.EnableSllValidation;
    }
}
