/*
 * Declares one operation that closes the running application.
 */
namespace renbetro.Services.CloseApplication {
    public interface ICloseApplicationService
    {
        void CloseApplication();
    }
}
