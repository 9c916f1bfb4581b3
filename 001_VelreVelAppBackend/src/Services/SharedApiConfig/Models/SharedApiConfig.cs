/*
 * Binds the settings section: auth token, base URL and the EnableSllValidation switch.
 */
namespace VelreVel.AppBackend.Services.SharedApiConfig.Models;

public class SharedApiConfig
{
    public string AuthToken { get; set; }
    public string BaseUrl { get; set; }
    public bool EnableSllValidation { get; set; }
}
