// Stand-in for namespaces of outside packages that the app only imports (`using`) and takes nothing from: Crowdin.Maui,
// FFImageLoading.Helpers.Gif, CommunityToolkit.Maui.Extensions/.Views/.Layouts/.Core.Platform, SkiaSharp.Views.Maui.
// A namespace of another assembly exists for the compiler only through a type in it, hence one internal marker each.
namespace Crowdin.Maui { internal static class NamespaceMarker { } }
namespace FFImageLoading.Helpers.Gif { internal static class NamespaceMarker { } }
namespace CommunityToolkit.Maui.Extensions { internal static class NamespaceMarker { } }
namespace CommunityToolkit.Maui.Views { internal static class NamespaceMarker { } }
namespace CommunityToolkit.Maui.Layouts { internal static class NamespaceMarker { } }
namespace CommunityToolkit.Maui.Core.Platform { internal static class NamespaceMarker { } }
namespace SkiaSharp.Views.Maui { internal static class NamespaceMarker { } }
