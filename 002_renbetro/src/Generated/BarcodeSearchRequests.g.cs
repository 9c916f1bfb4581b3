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

    static partial class Generated
    {
        
        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        [DebuggerNonUserCode]
        [Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        partial class renbetroServicesBarcodeSearchModelsIGTINRequest : global::renbetro.Services.BarcodeSearch.Models.IGTINRequest
        {
            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }
            readonly IRequestBuilder requestBuilder;
            
            /// <inheritdoc />
            public renbetroServicesBarcodeSearchModelsIGTINRequest(global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }
            
            /// <inheritdoc />
            public Task<global::Refit.ApiResponse<global::System.Net.Http.HttpContent>> Get(string barcode, string cmd, string userid)
            {
                var arguments = new object[] { barcode, cmd, userid };
                var func = requestBuilder.BuildRestResultFuncForMethod("Get", new global::System.Type[] { typeof(string), typeof(string), typeof(string) } );
                return (Task<global::Refit.ApiResponse<global::System.Net.Http.HttpContent>>)func(Client, arguments);
            }
            
            /// <inheritdoc />
            Task<global::Refit.ApiResponse<global::System.Net.Http.HttpContent>> global::renbetro.Services.BarcodeSearch.Models.IGTINRequest.Get(string barcode, string cmd, string userid)
            {
                var arguments = new object[] { barcode, cmd, userid };
                var func = requestBuilder.BuildRestResultFuncForMethod("Get", new global::System.Type[] { typeof(string), typeof(string), typeof(string) } );
                return (Task<global::Refit.ApiResponse<global::System.Net.Http.HttpContent>>)func(Client, arguments);
            }
        }
        
        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        [DebuggerNonUserCode]
        [Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        partial class renbetroServicesBarcodeSearchModelsIAAASRequest : global::renbetro.Services.BarcodeSearch.Models.IAAASRequest
        {
            /// <inheritdoc />
            public global::System.Net.Http.HttpClient Client { get; }
            readonly IRequestBuilder requestBuilder;
            
            /// <inheritdoc />
            public renbetroServicesBarcodeSearchModelsIAAASRequest(global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }
            
            /// <inheritdoc />
            public Task<global::Refit.ApiResponse<global::renbetro.Services.BarcodeSearch.Models.AaaSResultJSON>> Get(string barcode, string storeId)
            {
                var arguments = new object[] { barcode, storeId };
                var func = requestBuilder.BuildRestResultFuncForMethod("Get", new global::System.Type[] { typeof(string), typeof(string) } );
                return (Task<global::Refit.ApiResponse<global::renbetro.Services.BarcodeSearch.Models.AaaSResultJSON>>)func(Client, arguments);
            }
            
            /// <inheritdoc />
            Task<global::Refit.ApiResponse<global::renbetro.Services.BarcodeSearch.Models.AaaSResultJSON>> global::renbetro.Services.BarcodeSearch.Models.IAAASRequest.Get(string barcode, string storeId)
            {
                var arguments = new object[] { barcode, storeId };
                var func = requestBuilder.BuildRestResultFuncForMethod("Get", new global::System.Type[] { typeof(string), typeof(string) } );
                return (Task<global::Refit.ApiResponse<global::renbetro.Services.BarcodeSearch.Models.AaaSResultJSON>>)func(Client, arguments);
            }
        }
    }
}
#pragma warning restore
#nullable restore
