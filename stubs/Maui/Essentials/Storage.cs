// Stand-in for Microsoft.Maui.Storage.Preferences and SecureStorage (MAUI Essentials): key/value stores kept in JSON files
// under FileSystem.AppDataDirectory, read on first use and written on each change.
using System.Globalization;
using System.Text.Json;

namespace Microsoft.Maui.Storage
{
    internal sealed class JsonFileStore
    {
        readonly string fileName;
        Dictionary<string, string> values;

        public JsonFileStore(string fileName) { this.fileName = fileName; }

        string FilePath => Path.Combine(FileSystem.AppDataDirectory, fileName);

        Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                var path = FilePath;
                values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) ?? new() : new();
                return values;
            }
        }

        public bool TryGet(string key, out string value) { lock (this) return Values.TryGetValue(key, out value); }
        public bool ContainsKey(string key) { lock (this) return Values.ContainsKey(key); }
        public void Set(string key, string value) { lock (this) { Values[key] = value; Save(); } }
        public bool Remove(string key) { lock (this) { var removed = Values.Remove(key); if (removed) Save(); return removed; } }
        public void Clear() { lock (this) { Values.Clear(); Save(); } }

        void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
    }

    public static class Preferences
    {
        static readonly JsonFileStore store = new("preferences.json");

        public static bool ContainsKey(string key) => store.ContainsKey(key);
        public static void Remove(string key) => store.Remove(key);
        public static void Clear() => store.Clear();

        /// <summary>
        /// MAUI also has float overloads and sharedName overloads that pick a separate store; here
        /// every key lives in one file.
        /// </summary>
        public static string Get(string key, string defaultValue) => Get<string>(key, defaultValue);
        public static bool Get(string key, bool defaultValue) => Get<bool>(key, defaultValue);
        public static int Get(string key, int defaultValue) => Get<int>(key, defaultValue);
        public static long Get(string key, long defaultValue) => Get<long>(key, defaultValue);
        public static double Get(string key, double defaultValue) => Get<double>(key, defaultValue);
        public static DateTime Get(string key, DateTime defaultValue) => Get<DateTime>(key, defaultValue);

        public static void Set(string key, string value) => Set<string>(key, value);
        public static void Set(string key, bool value) => Set<bool>(key, value);
        public static void Set(string key, int value) => Set<int>(key, value);
        public static void Set(string key, long value) => Set<long>(key, value);
        public static void Set(string key, double value) => Set<double>(key, value);
        public static void Set(string key, DateTime value) => Set<DateTime>(key, value);

        public static T Get<T>(string key, T defaultValue)
        {
            if (!store.TryGet(key, out var text) || text == null) return defaultValue;
            if (typeof(T) == typeof(DateTime)) return (T)(object)DateTime.FromBinary(long.Parse(text, CultureInfo.InvariantCulture));
            return (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
        }

        /// <summary>Setting null removes the key, as on the devices.</summary>
        public static void Set<T>(string key, T value)
        {
            if (value == null) { store.Remove(key); return; }
            store.Set(key, value is DateTime d ? d.ToBinary().ToString(CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture));
        }
    }

    public static class SecureStorage
    {
        /// <summary>
        /// MAUI's SecureStorage encrypts values with the platform key store; this one writes them
        /// to its file as plain JSON text.
        /// </summary>
        static readonly JsonFileStore store = new("securestorage.json");

        public static Task<string> GetAsync(string key) => Task.FromResult(store.TryGet(key, out var value) ? value : null);
        public static Task SetAsync(string key, string value)
        {
            if (value == null) throw new ArgumentNullException(nameof(value));
            store.Set(key, value);
            return Task.CompletedTask;
        }
        public static bool Remove(string key) => store.Remove(key);
        public static void RemoveAll() => store.Clear();
    }
}
