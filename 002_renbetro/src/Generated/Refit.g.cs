#nullable disable
#pragma warning disable
namespace Refit.Implementation
{
    using global::Microsoft.Maui;
    using global::Microsoft.Maui.Controls;
    using global::System.ComponentModel;
    using global::System.Diagnostics;
    using global::System.Diagnostics.CodeAnalysis;
    using global::System.Net.Http;
    using global::System.Net.Http.Headers;
    using global::System.Reflection;
    using global::System.Runtime.CompilerServices;
    using global::System.Text;
    using global::System.Text.Json;
    using global::System.Threading.Tasks;
    using global::renbetroRefitInternalGenerated;
    
    [ExcludeFromCodeCoverage]
    [DebuggerNonUserCode]
    [Preserve]
    [global::System.Reflection.Obfuscation(Exclude=true)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal static partial class Generated
    {
    }
}
#pragma warning restore
#nullable restore
