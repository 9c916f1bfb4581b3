// Stand-in for Microsoft.Maui.Devices.DeviceDisplay (MAUI Essentials): a 1080x2400 portrait phone screen at density 2.75.
namespace Microsoft.Maui.Devices
{
    public enum DisplayOrientation { Unknown, Portrait, Landscape }
    public enum DisplayRotation { Unknown, Rotation0, Rotation90, Rotation180, Rotation270 }

    public readonly struct DisplayInfo
    {
        public DisplayInfo(double width, double height, double density, DisplayOrientation orientation, DisplayRotation rotation)
        { Width = width; Height = height; Density = density; Orientation = orientation; Rotation = rotation; }

        public double Width { get; }
        public double Height { get; }
        public double Density { get; }
        public DisplayOrientation Orientation { get; }
        public DisplayRotation Rotation { get; }
    }

    public static class DeviceDisplay
    {
        /// <summary>
        /// Fixed for the whole run, while MAUI updates it when the display rotates or changes.
        /// </summary>
        public static DisplayInfo MainDisplayInfo { get; } = new(1080, 2400, 2.75, DisplayOrientation.Portrait, DisplayRotation.Rotation0);
        public static bool KeepScreenOn { get; set; }
    }
}
