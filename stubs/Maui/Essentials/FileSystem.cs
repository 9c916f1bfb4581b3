// Stand-in for Microsoft.Maui.Storage.FileSystem (MAUI Essentials): the app's data folder is RENBETRO_DATA, else ~/.renbetro.
namespace Microsoft.Maui.Storage
{
    public static class FileSystem
    {
        public static string AppDataDirectory
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("RENBETRO_DATA");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".renbetro");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        /// <summary>
        /// Unlike MAUI, whose cache folder is the platform's own, this one sits inside
        /// AppDataDirectory.
        /// </summary>
        public static string CacheDirectory => Directory.CreateDirectory(Path.Combine(AppDataDirectory, "cache")).FullName;
    }
}
