// Stand-in for FFImageLoading.Maui (UseFFImageLoading, CachedImage): CachedImage is a plain Image with the extra bindable
// property the app's XAML sets; there is no image cache or decoder here.
using Microsoft.Maui.Controls;
using Microsoft.Maui.Hosting;

namespace FFImageLoading.Maui
{
    public class CachedImage : Image
    {
        public static readonly BindableProperty DownsampleToViewSizeProperty =
            BindableProperty.Create(nameof(DownsampleToViewSize), typeof(bool), typeof(CachedImage), false);

        public bool DownsampleToViewSize
        {
            get => (bool)GetValue(DownsampleToViewSizeProperty);
            set => SetValue(DownsampleToViewSizeProperty, value);
        }
    }

    public static class MauiAppHostBuilderExtensions
    {
        public static MauiAppBuilder UseFFImageLoading(this MauiAppBuilder builder) => builder;
    }
}
