// Stand-in for CommunityToolkit.Maui's Snackbar, ISnackbar, SnackbarOptions and ToastDuration: showing a snackbar writes
// its text to the console and records it in Snackbar.Shown; nothing is drawn.
using CommunityToolkit.Maui.Core;
using Microsoft.Maui;
using Microsoft.Maui.Graphics;

namespace CommunityToolkit.Maui.Core
{
    public enum ToastDuration { Short, Long }

    public class SnackbarOptions
    {
        public Color BackgroundColor { get; set; }
        public Color TextColor { get; set; }
        public Color ActionButtonTextColor { get; set; }
        public CornerRadius CornerRadius { get; set; }
        public Microsoft.Maui.Font Font { get; set; }
        public Microsoft.Maui.Font ActionButtonFont { get; set; }
    }

    public interface ISnackbar
    {
        string Text { get; }
        Task Show(CancellationToken token = default);
    }
}

namespace CommunityToolkit.Maui.Alerts
{
    public class Snackbar : ISnackbar
    {
        static readonly List<string> shown = new();

        /// <summary>The texts of the snackbars shown so far, oldest first.</summary>
        public static IReadOnlyList<string> Shown { get { lock (shown) return shown.ToArray(); } }

        public string Text { get; init; }
        public Action Action { get; init; }
        public string ActionButtonText { get; init; }
        public TimeSpan Duration { get; init; }
        public SnackbarOptions VisualOptions { get; init; }

        public static ISnackbar Make(string message, Action action = null, string actionButtonText = "OK",
            TimeSpan? duration = null, SnackbarOptions visualOptions = null)
            => new Snackbar { Text = message, Action = action, ActionButtonText = actionButtonText,
                Duration = duration ?? TimeSpan.FromSeconds(3), VisualOptions = visualOptions ?? new SnackbarOptions() };

        /// <summary>
        /// Duration and the token are ignored, and Action is never run because there is no button
        /// to tap, whereas the toolkit shows the snackbar for Duration and runs Action when its
        /// button is tapped.
        /// </summary>
        public Task Show(CancellationToken token = default)
        {
            lock (shown) shown.Add(Text);
            Console.WriteLine($"[Snackbar] {Text}");
            return Task.CompletedTask;
        }
    }
}
