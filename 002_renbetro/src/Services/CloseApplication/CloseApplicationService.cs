#if ANDROID
using Microsoft.Maui.ApplicationModel;
#endif
#if IOS
using UIKit;
#endif

namespace renbetro.Services.CloseApplication {
    /// <summary>
    /// Service is stand alone 
    /// </summary>
    public class CloseApplicationService : ICloseApplicationService
    {
        public void CloseApplication()
        {
#if ANDROID
            Platform.CurrentActivity.FinishAffinity();
#endif
#if IOS
            System.Environment.Exit(0);
#endif
#if !ANDROID && !IOS
            Application.Current?.Quit();
#endif
        }
    }
}
