// Stand-in for Microsoft.Maui.ApplicationModel (MAUI Essentials): MainThread (work runs inline), Permissions (granted),
// VersionTracking (kept in Preferences), Platform and the Essentials exceptions.
using Microsoft.Maui.Storage;

namespace Microsoft.Maui.ApplicationModel
{
    public static class MainThread
    {
        /// <summary>
        /// Always true here, whatever thread asks; in MAUI it is true only on the UI thread.
        /// </summary>
        public static bool IsMainThread => true;
        /// <summary>
        /// MAUI runs the action at once only when called on the UI thread, and otherwise queues it
        /// and returns; here the caller always waits for it to finish.
        /// </summary>
        public static void BeginInvokeOnMainThread(Action action) => action();
        public static Task InvokeOnMainThreadAsync(Action action) { action(); return Task.CompletedTask; }
        public static Task<T> InvokeOnMainThreadAsync<T>(Func<T> func) => Task.FromResult(func());
        public static Task InvokeOnMainThreadAsync(Func<Task> funcTask) => funcTask();
        public static Task<T> InvokeOnMainThreadAsync<T>(Func<Task<T>> funcTask) => funcTask();
    }

    public static class Platform
    {
        /// <summary>There is no Android activity here.</summary>
        public static object CurrentActivity => null;
    }

    public class FeatureNotSupportedException : NotSupportedException
    {
        public FeatureNotSupportedException() { }
        public FeatureNotSupportedException(string message) : base(message) { }
    }

    public class FeatureNotEnabledException : InvalidOperationException
    {
        public FeatureNotEnabledException() { }
        public FeatureNotEnabledException(string message) : base(message) { }
    }

    public class PermissionException : UnauthorizedAccessException
    {
        public PermissionException(string message) : base(message) { }
    }

    public enum PermissionStatus { Unknown, Denied, Disabled, Granted, Restricted, Limited }

    public static class Permissions
    {
        /// <summary>Every permission is granted on this device.</summary>
        public abstract class BasePermission
        {
            public virtual Task<PermissionStatus> CheckStatusAsync() => Task.FromResult(PermissionStatus.Granted);
            public virtual Task<PermissionStatus> RequestAsync()
            {
                // MAUI writes nothing to the console on a request; this stub logs each one and
                // never asks a user.
                Console.WriteLine($"[Permissions] request {GetType().Name}: granted");
                return Task.FromResult(PermissionStatus.Granted);
            }
            public virtual bool ShouldShowRationale() => false;
        }

        public class Camera : BasePermission { }
        public class LocationWhenInUse : BasePermission { }
        public class LocationAlways : BasePermission { }
        public class PostNotifications : BasePermission { }

        public static Task<PermissionStatus> CheckStatusAsync<TPermission>() where TPermission : BasePermission, new() => new TPermission().CheckStatusAsync();
        public static Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePermission, new() => new TPermission().RequestAsync();
        public static bool ShouldShowRationale<TPermission>() where TPermission : BasePermission, new() => new TPermission().ShouldShowRationale();
    }

    /// <summary>Which versions and builds of the app have run, kept in Preferences (as on the devices).</summary>
    public static class VersionTracking
    {
        const string VersionsKey = "VersionTracking.Versions", BuildsKey = "VersionTracking.Builds";
        static bool tracked;
        static List<string> versions, builds;
        static bool firstEver, firstVersion, firstBuild;

        public static void Track()
        {
            lock (VersionsKey)
            {
                if (tracked) return;
                tracked = true;
                firstEver = !Preferences.ContainsKey(VersionsKey) || !Preferences.ContainsKey(BuildsKey);
                versions = Read(VersionsKey);
                builds = Read(BuildsKey);
                firstVersion = !versions.Contains(CurrentVersion);
                firstBuild = !builds.Contains(CurrentBuild);
                if (firstVersion) versions.Add(CurrentVersion);
                if (firstBuild) builds.Add(CurrentBuild);
                Preferences.Set(VersionsKey, string.Join("|", versions));
                Preferences.Set(BuildsKey, string.Join("|", builds));
            }
        }

        static List<string> Read(string key) => (Preferences.Get(key, null) ?? "").Split('|', StringSplitOptions.RemoveEmptyEntries).ToList();

        public static bool IsFirstLaunchEver { get { Track(); return firstEver; } }
        public static bool IsFirstLaunchForCurrentVersion { get { Track(); return firstVersion; } }
        public static bool IsFirstLaunchForCurrentBuild { get { Track(); return firstBuild; } }
        public static string CurrentVersion => AppInfo.VersionString;
        public static string CurrentBuild => AppInfo.BuildString;
        public static string PreviousVersion { get { Track(); return versions.Count > 1 ? versions[^2] : null; } }
        public static string PreviousBuild { get { Track(); return builds.Count > 1 ? builds[^2] : null; } }
        public static IEnumerable<string> VersionHistory { get { Track(); return versions.ToList(); } }
        public static IEnumerable<string> BuildHistory { get { Track(); return builds.ToList(); } }
    }
}
