namespace renbetro.Base;

public static class KeyboardHelper
{
    /// <summary>Closes the soft keyboard; only a device has one.</summary>
    public static void HideKeyboard()
    {
#if ANDROID
        var activity = Platform.CurrentActivity;
        var token = activity?.CurrentFocus?.WindowToken;
        if (token != null)
            (activity.GetSystemService(Android.Content.Context.InputMethodService) as Android.Views.InputMethods.InputMethodManager)?.HideSoftInputFromWindow(token, 0);
#endif
    }
}
