// Stand-in for Microsoft.Maui.Controls.Application, Window, app links and Device: the app object the host starts
// (CreateWindowForHost, SendStart/SendSleep/SendResume), its MainPage shown in its window, and its resources.
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Dispatching;

namespace Microsoft.Maui.Controls
{
    public class Window : NavigableElement
    {
        public static readonly BindableProperty PageProperty = BindableProperty.Create(nameof(Page), typeof(Page), typeof(Window),
            propertyChanged: (b, o, n) => ((Window)b).PageChanged((Page)o, (Page)n));
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(Window));

        public Window() { }
        public Window(Page page) { Page = page; }

        public Page Page { get => (Page)GetValue(PageProperty); set => SetValue(PageProperty, value); }
        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        internal bool IsShown { get; set; }

        void PageChanged(Page old, Page page)
        {
            if (old != null) { old.SendDisappearing(); RemoveLogicalChild(old); }
            if (page == null) return;
            if (page.Parent != null && page.Parent != this) page.Parent = null;
            AddLogicalChild(page);
            if (IsShown) page.SendAppearing();
        }
    }

    internal sealed class ActivationState : IActivationState
    {
        public ActivationState(IServiceProvider services) { Services = services; }
        public IServiceProvider Services { get; }
    }

    public interface IAppLinkEntry
    {
        Uri AppLinkUri { get; set; }
        string Title { get; set; }
        string Description { get; set; }
        ImageSource Thumbnail { get; set; }
        bool IsLinkActive { get; set; }
        IDictionary<string, string> KeyValues { get; }
    }

    public class AppLinkEntry : Element, IAppLinkEntry
    {
        public Uri AppLinkUri { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public ImageSource Thumbnail { get; set; }
        public bool IsLinkActive { get; set; }
        public IDictionary<string, string> KeyValues { get; } = new Dictionary<string, string>();
        public static AppLinkEntry FromUri(Uri uri) => new() { AppLinkUri = uri };
        public override string ToString() => AppLinkUri?.ToString();
    }

    public interface IAppLinks
    {
        void RegisterLink(IAppLinkEntry appLink);
        void DeregisterLink(IAppLinkEntry appLink);
        void DeregisterLink(Uri appLinkUri);
    }

    public interface IAppIndexingProvider
    {
        IAppLinks AppLinks { get; }
    }

    /// <summary>The links registered with the system's app index (kept in a list).</summary>
    internal sealed class AppLinkRegistry : IAppLinks
    {
        public readonly List<IAppLinkEntry> Links = new();
        public void RegisterLink(IAppLinkEntry appLink) { lock (Links) Links.Add(appLink); Console.WriteLine($"[AppLinks] register {appLink.AppLinkUri}"); }
        public void DeregisterLink(IAppLinkEntry appLink) { lock (Links) Links.Remove(appLink); }
        public void DeregisterLink(Uri appLinkUri) { lock (Links) Links.RemoveAll(l => l.AppLinkUri == appLinkUri); }
    }

    public class Application : Element, IResourcesProvider
    {
        static Application current;
        readonly List<Window> windows = new();
        ResourceDictionary resources;
        Page mainPage;
        IAppIndexingProvider appIndexProvider;
        AppTheme userAppTheme;

        public Application() { current = this; }

        public static Application Current { get => current; set => current = value; }

        public Page MainPage
        {
            get => windows.Count > 0 ? windows[0].Page : mainPage;
            set
            {
                mainPage = value;
                if (windows.Count > 0) windows[0].Page = value;
                OnPropertyChanged();
            }
        }

        public IReadOnlyList<Window> Windows => windows;

        public bool IsResourcesCreated => resources != null;
        public ResourceDictionary Resources
        {
            get => resources ??= new ResourceDictionary();
            set { resources = value; ResourcesChanged(); }
        }

        /// <summary>
        /// When no provider has been set, this stub makes a default one that keeps links in an
        /// in-memory AppLinkRegistry. MAUI throws ArgumentException when no IAppIndexingProvider
        /// has been set.
        /// </summary>
        public IAppLinks AppLinks => (appIndexProvider ??= new DefaultIndexProvider()).AppLinks;
        public void SetAppIndexingProvider(IAppIndexingProvider provider) => appIndexProvider = provider;

        sealed class DefaultIndexProvider : IAppIndexingProvider { public IAppLinks AppLinks { get; } = new AppLinkRegistry(); }

        public AppTheme RequestedTheme => userAppTheme != AppTheme.Unspecified ? userAppTheme : AppInfo.RequestedTheme;
        public AppTheme UserAppTheme
        {
            get => userAppTheme;
            set
            {
                if (userAppTheme == value) return;
                userAppTheme = value;
                OnPropertyChanged();
                RequestedThemeChanged?.Invoke(this, new AppThemeChangedEventArgs(RequestedTheme));
            }
        }

        public event EventHandler<AppThemeChangedEventArgs> RequestedThemeChanged;

        /// <summary>
        /// With no MainPage, this stub makes a window whose page is null. MAUI's default
        /// CreateWindow throws NotImplementedException, asking for MainPage to be set or
        /// CreateWindow to be overridden.
        /// </summary>
        protected virtual Window CreateWindow(IActivationState activationState) => new(mainPage);
        protected virtual void OnStart() { }
        protected virtual void OnSleep() { }
        protected virtual void OnResume() { }
        protected virtual void OnAppLinkRequestReceived(Uri uri) { }

        /// <summary>The platform's part: creates the app's window (through CreateWindow) and shows its page.</summary>
        public Window CreateWindowForHost()
        {
            var window = CreateWindow(new ActivationState(Maui.Hosting.MauiApp.Current?.Services));
            window.Page ??= mainPage;
            windows.Add(window);
            AddLogicalChild(window);
            window.IsShown = true;
            window.Page?.SendAppearing();
            return window;
        }

        public void SendStart() => OnStart();
        public void SendSleep() { OnSleep(); foreach (var w in windows) w.Page?.SendDisappearing(); }
        public void SendResume() { foreach (var w in windows) w.Page?.SendAppearing(); OnResume(); }
        public void SendOnAppLinkRequestReceived(Uri uri) => OnAppLinkRequestReceived(uri);

        /// <summary>
        /// In this stub, Quit only adds a text entry to DeviceRequests. MAUI's Quit asks the
        /// platform to close the app.
        /// </summary>
        public void Quit() => DeviceRequests.Add("Application Quit");
    }

    public class AppThemeChangedEventArgs : EventArgs
    {
        public AppThemeChangedEventArgs(AppTheme appTheme) { RequestedTheme = appTheme; }
        public AppTheme RequestedTheme { get; }
    }

    public static class Device
    {
        public const string Android = "Android";
        public const string iOS = "iOS";

        public static void BeginInvokeOnMainThread(Action action) => MainThread.BeginInvokeOnMainThread(action);
        public static void StartTimer(TimeSpan interval, Func<bool> callback) => Dispatcher.GetForCurrentThread().StartTimer(interval, callback);
    }
}
