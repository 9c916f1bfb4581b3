// Stand-in for SkiaSharp.Views.Maui.Controls.Hosting.UseSkiaSharp: nothing is drawn here, so there is nothing to set up.
using Microsoft.Maui.Hosting;

namespace SkiaSharp.Views.Maui.Controls.Hosting
{
    public static class AppHostBuilderExtensions
    {
        public static MauiAppBuilder UseSkiaSharp(this MauiAppBuilder builder) => builder;
    }
}
