// Stand-in for OneSignalSDK.DotNet (OneSignal.Default, OneSignalSDKInternal, LogLevel, NotificationPermission, PushSubscriptionState):
// it keeps what it was told (app id, consent, push enabled, tags, permission prompts) and gives a stable player id once
// initialised with consent; consent, push state and player id are kept in Preferences. Nothing is sent anywhere.
using Microsoft.Maui.Storage;
using OneSignalSDK.DotNet.Core;

namespace OneSignalSDK.DotNet.Core
{
    public enum LogLevel { NONE, FATAL, ERROR, WARN, INFO, DEBUG, VERBOSE }

    public enum NotificationPermission { NotDetermined, Denied, Authorized }

    public class PushSubscriptionState
    {
        public string userId { get; init; }
        public string pushToken { get; init; }
        public bool isSubscribed { get; init; }

        public override string ToString() => $"userId={userId}, isSubscribed={isSubscribed}";
    }

    public delegate void PushSubscriptionStateChangedDelegate(PushSubscriptionState current, PushSubscriptionState previous);

    public class OneSignalSDKInternal
    {
        const string ConsentKey = "OneSignal.PrivacyConsent", PushKey = "OneSignal.PushEnabled", PlayerKey = "OneSignal.PlayerId";
        readonly Dictionary<string, string> tags = new();

        public event PushSubscriptionStateChangedDelegate PushSubscriptionStateChanged;

        public LogLevel LogLevel { get; set; }
        public LogLevel AlertLevel { get; set; }
        public bool RequiresPrivacyConsent { get; set; }
        public bool ShareLocation { get; set; }

        public string AppId { get; private set; }
        public int PermissionPrompts { get; private set; }
        public IReadOnlyDictionary<string, string> Tags { get { lock (tags) return new Dictionary<string, string>(tags); } }
        public PushSubscriptionState PushSubscriptionState { get; private set; } = new PushSubscriptionState();

        public bool PrivacyConsent
        {
            get => Preferences.Get(ConsentKey, "false") == "true";
            set { Preferences.Set(ConsentKey, value ? "true" : "false"); UpdateState(); }
        }

        public bool PushEnabled
        {
            get => Preferences.Get(PushKey, "false") == "true";
            set { Preferences.Set(PushKey, value ? "true" : "false"); UpdateState(); }
        }

        public void Initialize(string appId)
        {
            AppId = appId;
            Console.WriteLine($"[OneSignal] initialised for app {appId}");
            UpdateState();
        }

        /// <summary>
        /// Always answers Authorized without asking anyone, unlike OneSignal, which shows the
        /// system permission prompt and can report Denied.
        /// </summary>
        public Task<NotificationPermission> PromptForPushNotificationsWithUserResponse()
        {
            PermissionPrompts++;
            Console.WriteLine("[OneSignal] asked for notification permission: granted");
            return Task.FromResult(NotificationPermission.Authorized);
        }

        public Task<bool> SendTag(string key, string value)
        {
            lock (tags) tags[key] = value;
            Console.WriteLine($"[OneSignal] tag {key}={value}");
            return Task.FromResult(true);
        }

        void UpdateState()
        {
            if (AppId == null || (RequiresPrivacyConsent && !PrivacyConsent)) return;
            var playerId = Preferences.Get(PlayerKey, null);
            // The player id is a GUID made and kept on the device, whereas OneSignal assigns it
            // from its servers.
            if (string.IsNullOrEmpty(playerId)) Preferences.Set(PlayerKey, playerId = Guid.NewGuid().ToString());
            var previous = PushSubscriptionState;
            // pushToken reuses the player id, whereas OneSignal gives the token issued by the
            // platform's push service.
            var current = new PushSubscriptionState { userId = playerId, pushToken = playerId, isSubscribed = PushEnabled };
            if (previous.userId == current.userId && previous.isSubscribed == current.isSubscribed) return;
            PushSubscriptionState = current;
            PushSubscriptionStateChanged?.Invoke(current, previous);
        }
    }
}

namespace OneSignalSDK.DotNet
{
    public static class OneSignal
    {
        public static OneSignalSDKInternal Default { get; } = new OneSignalSDKInternal();
    }
}
