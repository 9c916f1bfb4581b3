// Stand-in for MAUI namespaces the app imports (globally or in a file) but takes no type from: each holds an empty marker
// so that its `using` compiles.
namespace Microsoft.Maui.Media { internal static class NamespaceMarker { } }
namespace Microsoft.Maui.Layouts { internal static class NamespaceMarker { } }
