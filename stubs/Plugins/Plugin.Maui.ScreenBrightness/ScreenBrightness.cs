// Stand-in for Plugin.Maui.ScreenBrightness (IScreenBrightness, ScreenBrightness.Default): it holds the brightness it was given.
namespace Plugin.Maui.ScreenBrightness
{
    public interface IScreenBrightness
    {
        float Brightness { get; set; }
    }

    public static class ScreenBrightness
    {
        sealed class Screen : IScreenBrightness
        {
            public float Brightness { get; set; } = 0.5f;
        }

        public static IScreenBrightness Default { get; } = new Screen();
    }
}
