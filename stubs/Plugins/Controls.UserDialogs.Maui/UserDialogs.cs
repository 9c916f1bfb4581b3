// Stand-in for Controls.UserDialogs.Maui (UseUserDialogs, UserDialogs.Instance, IUserDialogs.Loading, IHudDialog, HudDialogConfig):
// a loading dialog writes to the console while shown; nothing is drawn.
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Hosting;

namespace Controls.UserDialogs.Maui
{
    public static class HudDialogConfig
    {
        /// <summary>
        /// Stored but never read in this stub, where nothing is drawn.
        /// </summary>
        public static double DefaultMessageFontSize { get; set; }
        public static Color DefaultLoaderColor { get; set; }
        public static Color DefaultProgressColor { get; set; }
    }

    public interface IHudDialog : IDisposable
    {
        string Message { get; }
        bool IsShowing { get; }
    }

    public interface IUserDialogs
    {
        IHudDialog Loading(string message = null);
    }

    public class UserDialogs : IUserDialogs
    {
        sealed class HudDialog : IHudDialog
        {
            public string Message { get; init; }
            public bool IsShowing { get; private set; } = true;

            public void Dispose()
            {
                if (!IsShowing) return;
                IsShowing = false;
                Console.WriteLine($"[UserDialogs] loading closed: {Message}");
            }
        }

        public static IUserDialogs Instance { get; } = new UserDialogs();

        public IHudDialog Loading(string message = null)
        {
            Console.WriteLine($"[UserDialogs] loading: {message}");
            return new HudDialog { Message = message };
        }
    }

    public static class MauiAppBuilderExtensions
    {
        public static MauiAppBuilder UseUserDialogs(this MauiAppBuilder builder, bool registerInterface = true, Action configure = null)
        {
            configure?.Invoke();
            if (registerInterface) builder.Services.AddSingleton(UserDialogs.Instance);
            return builder;
        }
    }
}
