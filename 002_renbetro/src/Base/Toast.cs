/*
 * Shows short messages as a styled snackbar, with both plain and warning requests going through
 * one path. A duration choice becomes a time span, and display is posted to the main thread, where
 * colors come from the first merged resource dictionary.
 */
using CommunityToolkit.Maui;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace renbetro.Base
{
    public class Toast
    {
        public static void MakeText(string message, ToastDuration duration)
        {
            // Short maps to 2 seconds, and any other value maps to 5 seconds.
            var durationInSeconds = duration switch
            {
                ToastDuration.Short => TimeSpan.FromSeconds(2),
                _ => TimeSpan.FromSeconds(5)
            };

            // Queuing onto the main thread lets background threads request a message.
            MainThread.BeginInvokeOnMainThread(() => MakeSnackBar(message, durationInSeconds));
        }

        public static void MakeWarning(string warningMessage, ToastDuration duration)
        {
            // Warnings get the same styling and timing as plain text.
            MakeText(warningMessage, duration);
        }

        private static async void MakeSnackBar(string message, TimeSpan duration)
        {
            var cancellationTokenSource = new CancellationTokenSource();

            // Throws unless a merged dictionary exists and defines BrandWaterBlue and WhiteColor
            // as Color values.
            var dictionary = Application.Current.Resources.MergedDictionaries.First();

            var snackbarOptions = new SnackbarOptions
            {
                BackgroundColor = (Color)dictionary["BrandWaterBlue"],
                TextColor = (Color)dictionary["WhiteColor"],
                ActionButtonTextColor = (Color)dictionary["WhiteColor"],
                CornerRadius = new CornerRadius(10),
                Font = Microsoft.Maui.Font.OfSize("ProRegular", 14),
                ActionButtonFont = Microsoft.Maui.Font.OfSize("ProRegular", 14)
            };

            await Snackbar.Make(
                    message: message,
                    action: null,
                    actionButtonText: "OK",
                    duration: duration,
                    visualOptions: snackbarOptions)
                .Show(cancellationTokenSource.Token);
        }
    }
}
