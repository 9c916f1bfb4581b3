/*
 * Implements the two store service interfaces on top of Refit's IRequestBuilder. Each method packs
 * its arguments into an object array and asks the builder for the request function that matches
 * the interface method's name and parameter types. It then invokes that function with the shared
 * HttpClient and casts the result to the interface's return type. The constructor fixes the client
 * and builder, and every call reuses them, while paths, queries and response handling come from
 * the interface attributes.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Refit;
using global::Real.StoreInfo.Interfaces;
using System.Diagnostics;
using Real.StoreInfo.Schemas;
using System.Diagnostics.CodeAnalysis;
using Real.StoreInfo.Schemas.Search;
using System.Reflection;
using System.ComponentModel;

#pragma warning disable
namespace Refit.Implementation {
    using Real.StoreInfoRefitInternalGenerated;

    /// <summary>
    /// Private nested implementations; the attributes hide them from code coverage, debugger
    /// stepping and editor completion.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DebuggerNonUserCode]
    [Preserve]
    [Obfuscation(Exclude=true)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal static class Generated
    {
        [ExcludeFromCodeCoverage]
        [DebuggerNonUserCode]
        [Preserve]
        [Obfuscation(Exclude=true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private class SolvoNoInterfacesIStoreInformationService : IStoreInformationService
        {
            /// <summary>
            /// Passed to every request function; the Get attribute paths are relative and resolve
            /// against this client.
            /// </summary>
            public HttpClient Client { get; }
            readonly IRequestBuilder requestBuilder;

            public SolvoNoInterfacesIStoreInformationService(HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            
            public Task<ApiResponse<StoreInformationJSON>> GetStore(string bkz)
            {
                // Order must match the Type array below, since arguments map to interface
                // parameters by position.
                var arguments = new object[] { bkz };
                // The builder is asked again on every call; the name plus one string type select
                // IStoreInformationService.GetStore.
                var func = requestBuilder.BuildRestResultFuncForMethod("GetStore", new Type[] { typeof(string) });
                return (Task<ApiResponse<StoreInformationJSON>>)func(Client, arguments);
            }

            /// <summary>
            /// Calls through the interface bind here rather than to the public method above; the
            /// bodies match, so behaviour does not depend on the static type used.
            /// </summary>
            Task<ApiResponse<StoreInformationJSON>> IStoreInformationService.GetStore(string bkz)
            {
                var arguments = new object[] { bkz };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetStore", new Type[] { typeof(string) });
                return (Task<ApiResponse<StoreInformationJSON>>)func(Client, arguments);
            }

        }

        [ExcludeFromCodeCoverage]
        [DebuggerNonUserCode]
        [Preserve]
        [Obfuscation(Exclude=true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private class SolvoNoInterfacesIStoreSearchService : IStoreSearchService
        {
            public HttpClient Client { get; }
            readonly IRequestBuilder requestBuilder;

            public SolvoNoInterfacesIStoreSearchService(HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            
            public Task<ApiResponse<StoreFinderResult>> GetAllStores()
            {
                var arguments = new object[] {  };
                // Empty arrays select the parameterless GetAllStores.
                var func = requestBuilder.BuildRestResultFuncForMethod("GetAllStores", new Type[] {  });
                return (Task<ApiResponse<StoreFinderResult>>)func(Client, arguments);
            }

            public Task<ApiResponse<StoreFinderResult>> GetStoresNearby(double latitude, double longitude, int radius)
            {
                // latitude and longitude are boxed as double and radius as int, filling lat, lng
                // and radius through the AliasAs names.
                var arguments = new object[] { latitude, longitude, radius };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetStoresNearby", new Type[] { typeof(double), typeof(double), typeof(int) });
                return (Task<ApiResponse<StoreFinderResult>>)func(Client, arguments);
            }

            Task<ApiResponse<StoreFinderResult>> IStoreSearchService.GetAllStores()
            {
                var arguments = new object[] {  };
                var func = requestBuilder.BuildRestResultFuncForMethod("GetAllStores", new Type[] {  });
                return (Task<ApiResponse<StoreFinderResult>>)func(Client, arguments);
            }

            Task<ApiResponse<StoreFinderResult>> IStoreSearchService.GetStoresNearby(double latitude, double longitude, int radius)
            {
                var arguments = new object[] { latitude, longitude, radius };
                // The double, double, int list must stay in the interface's parameter order.
                var func = requestBuilder.BuildRestResultFuncForMethod("GetStoresNearby", new Type[] { typeof(double), typeof(double), typeof(int) });
                return (Task<ApiResponse<StoreFinderResult>>)func(Client, arguments);
            }

        }
    }

}
#pragma warning restore
