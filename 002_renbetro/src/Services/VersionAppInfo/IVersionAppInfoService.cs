/*
 * Declares a service contract whose only member is a parameterless, void Start call.
 */
namespace renbetro.Services.VersionAppInfo
{
    public interface IVersionAppInfoService
    {
        void Start();
    }
}
