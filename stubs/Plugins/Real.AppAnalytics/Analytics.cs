// Stand-in for the maker's Real.AppAnalytics package (Analytics.Instance): it records the lifecycle, screen, navigation and
// custom events it is given in Events; nothing is sent anywhere.
namespace Real.AppAnalytics
{
    public sealed record TrackedEvent(string Kind, string Name, string Detail, IReadOnlyDictionary<string, string> Properties);

    public sealed class Analytics
    {
        readonly List<TrackedEvent> events = new();

        public static Analytics Instance { get; } = new Analytics();

        public string DeviceId { get; private set; }
        public bool IsAdvertisingId { get; private set; }
        public string AppUserId { get; private set; }
        public IReadOnlyList<TrackedEvent> Events { get { lock (events) return events.ToArray(); } }

        public void Init(string deviceId, bool isAdvertisingId = false)
        {
            DeviceId = deviceId;
            IsAdvertisingId = isAdvertisingId;
            Record("Init", deviceId);
        }

        public void SetAppUserId(string appUserId)
        {
            AppUserId = appUserId;
            Record("SetAppUserId", appUserId);
        }

        public void OnStart() => Record("Start", null);
        public void OnSleep() => Record("Sleep", null);
        public void OnResume() => Record("Resume", null);

        public void OnScreenView(string screen, Dictionary<string, string> properties = null) => Record("ScreenView", screen, null, properties);
        public void OnNavigateFrom(string screen, Dictionary<string, string> properties = null) => Record("NavigateFrom", screen, null, properties);
        public void OnNavigateTo(string target, string detail = null) => Record("NavigateTo", target, detail);
        public void OnCustomEvent(string name, Dictionary<string, string> properties = null) => Record("CustomEvent", name, null, properties);

        void Record(string kind, string name, string detail = null, Dictionary<string, string> properties = null)
        {
            var tracked = new TrackedEvent(kind, name, detail, properties == null ? null : new Dictionary<string, string>(properties));
            lock (events) events.Add(tracked);
        }
    }
}
