// Stand-in for Microsoft.Maui.Controls.PlatformConfiguration (`On<iOS>()` and the platform-specific attached properties the app names)
// and for the XamlCompilation/XamlFilePath attributes of Microsoft.Maui.Controls.Xaml.
namespace Microsoft.Maui.Controls
{
    public interface IConfigPlatform { }
    public interface IConfigElement<out T> where T : Element { T Element { get; } }
    public interface IPlatformElementConfiguration<out TConsumer, out TElement> : IConfigElement<TElement> where TConsumer : IConfigPlatform where TElement : Element { }

    internal sealed class PlatformElementConfiguration<TConsumer, TElement> : IPlatformElementConfiguration<TConsumer, TElement>
        where TConsumer : IConfigPlatform where TElement : Element
    {
        public PlatformElementConfiguration(TElement element) { Element = element; }
        public TElement Element { get; }
    }
}

namespace Microsoft.Maui.Controls.PlatformConfiguration
{
    public sealed class iOS : IConfigPlatform { }
    public sealed class Android : IConfigPlatform { }
}

namespace Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific
{
    using FormsElement = Microsoft.Maui.Controls.Page;

    public static class Page
    {
        public static readonly BindableProperty UseSafeAreaProperty = BindableProperty.Create("UseSafeArea", typeof(bool), typeof(Page), false);

        public static bool GetUseSafeArea(BindableObject element) => (bool)element.GetValue(UseSafeAreaProperty);
        public static void SetUseSafeArea(BindableObject element, bool value) => element.SetValue(UseSafeAreaProperty, value);

        /// <summary>The stand-in plays Android: there are no iOS safe-area insets.</summary>
        public static Thickness SafeAreaInsets(this IPlatformElementConfiguration<iOS, FormsElement> config) => Thickness.Zero;
    }
}

namespace Microsoft.Maui.Controls.PlatformConfiguration.AndroidSpecific
{
    public enum WindowSoftInputModeAdjust { Pan, Resize, Unspecified }
}

namespace Microsoft.Maui.Controls.Xaml
{
    [Flags]
    public enum XamlCompilationOptions { Skip = 1 << 0, Compile = 1 << 1 }

    /// <summary>Marks XAML compilation in MAUI; here XAML is always loaded at run time.</summary>
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Class, Inherited = false)]
    public sealed class XamlCompilationAttribute : Attribute
    {
        public XamlCompilationAttribute(XamlCompilationOptions xamlCompilationOptions) { XamlCompilationOptions = xamlCompilationOptions; }
        public XamlCompilationOptions XamlCompilationOptions { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class XamlFilePathAttribute : Attribute
    {
        public XamlFilePathAttribute([System.Runtime.CompilerServices.CallerFilePath] string filePath = "") { FilePath = filePath; }
        public string FilePath { get; }
    }
}
