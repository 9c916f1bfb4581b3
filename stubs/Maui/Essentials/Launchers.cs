// Stand-in for the MAUI Essentials launchers (Browser, Launcher, Map, PhoneDialer, Email, Clipboard, Share): each writes what it was
// asked to the console and appends one line to DeviceRequests.Log, where tests read it.
using System.Globalization;
using Microsoft.Maui.Devices.Sensors;

namespace Microsoft.Maui.ApplicationModel
{
    public static class DeviceRequests
    {
        public static List<string> Log { get; } = new();

        internal static void Add(string line)
        {
            Console.WriteLine($"[Device] {line}");
            lock (Log) Log.Add(line);
        }
    }

    public enum BrowserLaunchMode { SystemPreferred, External }
    public enum BrowserTitleMode { Default, Show, Hide }

    public class BrowserLaunchOptions
    {
        public BrowserLaunchMode LaunchMode { get; set; }
        public BrowserTitleMode TitleMode { get; set; }
        public Graphics.Color PreferredToolbarColor { get; set; }
        public Graphics.Color PreferredControlColor { get; set; }
    }

    public static class Browser
    {
        public static Task<bool> OpenAsync(string uri) => OpenAsync(uri, BrowserLaunchMode.SystemPreferred);
        public static Task<bool> OpenAsync(Uri uri) => OpenAsync(uri?.ToString());
        public static Task<bool> OpenAsync(Uri uri, BrowserLaunchMode launchMode) => OpenAsync(uri?.ToString(), launchMode);
        public static Task<bool> OpenAsync(string uri, BrowserLaunchMode launchMode) => OpenAsync(uri, new BrowserLaunchOptions { LaunchMode = launchMode });
        public static Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options) => OpenAsync(uri?.ToString(), options);
        public static Task<bool> OpenAsync(string uri, BrowserLaunchOptions options)
        {
            if (string.IsNullOrWhiteSpace(uri)) throw new ArgumentNullException(nameof(uri));
            DeviceRequests.Add($"Browser {uri}" + (options?.LaunchMode == BrowserLaunchMode.External ? " (external)" : ""));
            // Nothing is opened: the request is logged and success is always reported, while MAUI
            // starts a browser.
            return Task.FromResult(true);
        }
    }

    public static class Launcher
    {
        /// <summary>
        /// True for any absolute URI here, while MAUI asks the platform whether an installed app
        /// can open it.
        /// </summary>
        public static Task<bool> CanOpenAsync(string uri) => Task.FromResult(Uri.TryCreate(uri, UriKind.Absolute, out _));
        /// <summary>
        /// Any non-null Uri gives true here, while MAUI asks the platform.
        /// </summary>
        public static Task<bool> CanOpenAsync(Uri uri) => Task.FromResult(uri != null);
        public static Task<bool> OpenAsync(Uri uri) => OpenAsync(uri?.ToString());
        public static Task<bool> OpenAsync(string uri)
        {
            if (string.IsNullOrWhiteSpace(uri)) throw new ArgumentNullException(nameof(uri));
            DeviceRequests.Add($"Launcher {uri}");
            return Task.FromResult(true);
        }
    }

    public enum NavigationMode { None, Default, Bicycling, Driving, Transit, Walking }

    public class MapLaunchOptions
    {
        public string Name { get; set; }
        public NavigationMode NavigationMode { get; set; }
    }

    public static class Map
    {
        public static Task OpenAsync(Location location) => OpenAsync(location, new MapLaunchOptions());
        public static Task OpenAsync(double latitude, double longitude, MapLaunchOptions options) => OpenAsync(new Location(latitude, longitude), options);
        public static Task OpenAsync(Location location, MapLaunchOptions options)
        {
            DeviceRequests.Add(string.Create(CultureInfo.InvariantCulture, $"Map {location.Latitude},{location.Longitude}") + (options?.Name is { } n ? $" {n}" : ""));
            return Task.CompletedTask;
        }
    }
}

namespace Microsoft.Maui.ApplicationModel.Communication
{
    public static class PhoneDialer
    {
        public static void Open(string number)
        {
            if (string.IsNullOrWhiteSpace(number)) throw new ArgumentNullException(nameof(number));
            // Only logged, while MAUI opens the phone's dialer with the number filled in.
            DeviceRequests.Add($"Dial {number}");
        }
    }

    public enum EmailBodyFormat { PlainText, Html }

    public class EmailMessage
    {
        public EmailMessage() { }
        public EmailMessage(string subject, string body, params string[] to) { Subject = subject; Body = body; To = to?.ToList() ?? new(); }

        public string Subject { get; set; }
        public string Body { get; set; }
        public EmailBodyFormat BodyFormat { get; set; }
        public List<string> To { get; set; } = new();
        public List<string> Cc { get; set; } = new();
        public List<string> Bcc { get; set; } = new();
    }

    public static class Email
    {
        public static Task ComposeAsync(string subject, string body, params string[] to) => ComposeAsync(new EmailMessage(subject, body, to));
        public static Task ComposeAsync(EmailMessage message)
        {
            DeviceRequests.Add($"Email to={string.Join(",", message?.To ?? new())} subject={message?.Subject} body={message?.Body}");
            return Task.CompletedTask;
        }
    }
}

namespace Microsoft.Maui.ApplicationModel.DataTransfer
{
    public static class Clipboard
    {
        /// <summary>
        /// Kept in this process only, while MAUI reads and writes the system clipboard that other
        /// apps share.
        /// </summary>
        static string text;

        public static bool HasText => !string.IsNullOrEmpty(text);
        public static Task<string> GetTextAsync() => Task.FromResult(text);
        public static Task SetTextAsync(string value)
        {
            text = value;
            DeviceRequests.Add($"Clipboard {value}");
            return Task.CompletedTask;
        }
    }

    public class ShareTextRequest
    {
        public string Title { get; set; }
        public string Subject { get; set; }
        public string Text { get; set; }
        public string Uri { get; set; }
    }

    public interface IShare
    {
        Task RequestAsync(ShareTextRequest request);
    }

    public static class Share
    {
        public static IShare Default { get; } = new ShareImplementation();

        sealed class ShareImplementation : IShare
        {
            public Task RequestAsync(ShareTextRequest request)
            {
                DeviceRequests.Add($"Share {request.Subject}: {request.Text}");
                return Task.CompletedTask;
            }
        }
    }
}
