#pragma warning disable
namespace Refit.Implementation {
    using global::Refit;
    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
    [global::System.Reflection.Obfuscation(Exclude=true)]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    static class Generated {
        /// <inheritdoc />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        class VelreVelAppBackendApiInterfacesIAdvertisements : global::VelreVel.AppBackend.Api.Interfaces.IAdvertisements
        {
            readonly IRequestBuilder requestBuilder;

            public global::System.Net.Http.HttpClient Client { get; }
            /// <inheritdoc />
            public VelreVelAppBackendApiInterfacesIAdvertisements(global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::VelreVel.AppBackend.Model.AdvertisementModel>>> RequestAds(string authToken, global::VelreVel.AppBackend.Model.AdRequest body)
            {
                var arguments = new object[] { authToken, body };
                return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::VelreVel.AppBackend.Model.AdvertisementModel>>>) requestBuilder.BuildRestResultFuncForMethod("RequestAds", new global::System.Type[] { typeof(string), typeof(global::VelreVel.AppBackend.Model.AdRequest) } )(Client, arguments);
            }
            

			#if (NET5_0_OR_GREATER && !NETSTANDARD)
			/// <inheritdoc />
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
			[global::System.Reflection.Obfuscation(Exclude=true)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::VelreVel.AppBackend.Model.AdvertisementModel>>> global::VelreVel.AppBackend.Api.Interfaces.IAdvertisements.RequestAds(string authToken, global::VelreVel.AppBackend.Model.AdRequest body)
			{
				var arguments = new object[] { authToken, body };
				return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::VelreVel.AppBackend.Model.AdvertisementModel>>>) requestBuilder.BuildRestResultFuncForMethod("RequestAds", new global::System.Type[] { typeof(string), typeof(global::VelreVel.AppBackend.Model.AdRequest) } )(Client, arguments);
			}
			#endif
        }
        /// <inheritdoc />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        class VelreVelAppBackendApiInterfacesIAppConfigApi : global::VelreVel.AppBackend.Api.Interfaces.IAppConfigApi
        {
            readonly IRequestBuilder requestBuilder;

            public global::System.Net.Http.HttpClient Client { get; }
            /// <inheritdoc />
            public VelreVelAppBackendApiInterfacesIAppConfigApi(global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.AppConfigModel>> GetConfig(string authToken, string appId, string platform)
            {
                var arguments = new object[] { authToken, appId, platform };
                return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.AppConfigModel>>) requestBuilder.BuildRestResultFuncForMethod("GetConfig", new global::System.Type[] { typeof(string), typeof(string), typeof(string) } )(Client, arguments);
            }
            

			#if (NET5_0_OR_GREATER && !NETSTANDARD)
			/// <inheritdoc />
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
			[global::System.Reflection.Obfuscation(Exclude=true)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.AppConfigModel>> global::VelreVel.AppBackend.Api.Interfaces.IAppConfigApi.GetConfig(string authToken, string appId, string platform)
			{
				var arguments = new object[] { authToken, appId, platform };
				return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.AppConfigModel>>) requestBuilder.BuildRestResultFuncForMethod("GetConfig", new global::System.Type[] { typeof(string), typeof(string), typeof(string) } )(Client, arguments);
			}
			#endif
        }
        /// <inheritdoc />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        class VelreVelAppBackendApiInterfacesIAppUserApi : global::VelreVel.AppBackend.Api.Interfaces.IAppUserApi
        {
            readonly IRequestBuilder requestBuilder;

            public global::System.Net.Http.HttpClient Client { get; }
            /// <inheritdoc />
            public VelreVelAppBackendApiInterfacesIAppUserApi(global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.AppUser>> GetUserById(string authToken, string id)
            {
                var arguments = new object[] { authToken, id };
                return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.AppUser>>) requestBuilder.BuildRestResultFuncForMethod("GetUserById", new global::System.Type[] { typeof(string), typeof(string) } )(Client, arguments);
            }
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.AppUser>> GetUserByNumber(string authToken, global::VelreVel.AppBackend.Model.AppUserByRossoRequest body)
            {
                var arguments = new object[] { authToken, body };
                return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.AppUser>>) requestBuilder.BuildRestResultFuncForMethod("GetUserByNumber", new global::System.Type[] { typeof(string), typeof(global::VelreVel.AppBackend.Model.AppUserByRossoRequest) } )(Client, arguments);
            }
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.AppUser>> RequestUser(string authToken, global::VelreVel.AppBackend.Model.AppUserRequest body)
            {
                var arguments = new object[] { authToken, body };
                return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.AppUser>>) requestBuilder.BuildRestResultFuncForMethod("RequestUser", new global::System.Type[] { typeof(string), typeof(global::VelreVel.AppBackend.Model.AppUserRequest) } )(Client, arguments);
            }
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<string>> CreateNewUser(string authToken, global::VelreVel.AppBackend.Model.AppUser body)
            {
                var arguments = new object[] { authToken, body };
                return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<string>>) requestBuilder.BuildRestResultFuncForMethod("CreateNewUser", new global::System.Type[] { typeof(string), typeof(global::VelreVel.AppBackend.Model.AppUser) } )(Client, arguments);
            }
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<string>> UpdateUser(string authToken, string id, global::VelreVel.AppBackend.Model.AppUser body)
            {
                var arguments = new object[] { authToken, id, body };
                return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<string>>) requestBuilder.BuildRestResultFuncForMethod("UpdateUser", new global::System.Type[] { typeof(string), typeof(string), typeof(global::VelreVel.AppBackend.Model.AppUser) } )(Client, arguments);
            }
            

			#if (NET5_0_OR_GREATER && !NETSTANDARD)
			/// <inheritdoc />
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
			[global::System.Reflection.Obfuscation(Exclude=true)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.AppUser>> global::VelreVel.AppBackend.Api.Interfaces.IAppUserApi.GetUserById(string authToken, string id)
			{
				var arguments = new object[] { authToken, id };
				return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.AppUser>>) requestBuilder.BuildRestResultFuncForMethod("GetUserById", new global::System.Type[] { typeof(string), typeof(string) } )(Client, arguments);
			}
			#endif
			

			#if (NET5_0_OR_GREATER && !NETSTANDARD)
			/// <inheritdoc />
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
			[global::System.Reflection.Obfuscation(Exclude=true)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.AppUser>> global::VelreVel.AppBackend.Api.Interfaces.IAppUserApi.GetUserByNumber(string authToken, global::VelreVel.AppBackend.Model.AppUserByRossoRequest body)
			{
				var arguments = new object[] { authToken, body };
				return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.AppUser>>) requestBuilder.BuildRestResultFuncForMethod("GetUserByNumber", new global::System.Type[] { typeof(string), typeof(global::VelreVel.AppBackend.Model.AppUserByRossoRequest) } )(Client, arguments);
			}
			#endif
			

			#if (NET5_0_OR_GREATER && !NETSTANDARD)
			/// <inheritdoc />
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
			[global::System.Reflection.Obfuscation(Exclude=true)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.AppUser>> global::VelreVel.AppBackend.Api.Interfaces.IAppUserApi.RequestUser(string authToken, global::VelreVel.AppBackend.Model.AppUserRequest body)
			{
				var arguments = new object[] { authToken, body };
				return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.AppUser>>) requestBuilder.BuildRestResultFuncForMethod("RequestUser", new global::System.Type[] { typeof(string), typeof(global::VelreVel.AppBackend.Model.AppUserRequest) } )(Client, arguments);
			}
			#endif
			

			#if (NET5_0_OR_GREATER && !NETSTANDARD)
			/// <inheritdoc />
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
			[global::System.Reflection.Obfuscation(Exclude=true)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			global::System.Threading.Tasks.Task<global::Refit.ApiResponse<string>> global::VelreVel.AppBackend.Api.Interfaces.IAppUserApi.CreateNewUser(string authToken, global::VelreVel.AppBackend.Model.AppUser body)
			{
				var arguments = new object[] { authToken, body };
				return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<string>>) requestBuilder.BuildRestResultFuncForMethod("CreateNewUser", new global::System.Type[] { typeof(string), typeof(global::VelreVel.AppBackend.Model.AppUser) } )(Client, arguments);
			}
			#endif
			

			#if (NET5_0_OR_GREATER && !NETSTANDARD)
			/// <inheritdoc />
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
			[global::System.Reflection.Obfuscation(Exclude=true)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			global::System.Threading.Tasks.Task<global::Refit.ApiResponse<string>> global::VelreVel.AppBackend.Api.Interfaces.IAppUserApi.UpdateUser(string authToken, string id, global::VelreVel.AppBackend.Model.AppUser body)
			{
				var arguments = new object[] { authToken, id, body };
				return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<string>>) requestBuilder.BuildRestResultFuncForMethod("UpdateUser", new global::System.Type[] { typeof(string), typeof(string), typeof(global::VelreVel.AppBackend.Model.AppUser) } )(Client, arguments);
			}
			#endif
        }
        /// <inheritdoc />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        class VelreVelAppBackendApiInterfacesICouponApi : global::VelreVel.AppBackend.Api.Interfaces.ICouponApi
        {
            readonly IRequestBuilder requestBuilder;

            public global::System.Net.Http.HttpClient Client { get; }
            /// <inheritdoc />
            public VelreVelAppBackendApiInterfacesICouponApi(global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.IEnumerable<global::VelreVel.AppBackend.Model.CouponDetails>>> GetCoupons(string authToken, string langCode, global::VelreVel.AppBackend.Model.AppUserBasedRequest body)
            {
                var arguments = new object[] { authToken, langCode, body };
                return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.IEnumerable<global::VelreVel.AppBackend.Model.CouponDetails>>>) requestBuilder.BuildRestResultFuncForMethod("GetCoupons", new global::System.Type[] { typeof(string), typeof(string), typeof(global::VelreVel.AppBackend.Model.AppUserBasedRequest) } )(Client, arguments);
            }
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.CouponsAvailableResponse>> GetAvailableCoupons(string authToken, global::VelreVel.AppBackend.Model.AppUserBasedRequest body)
            {
                var arguments = new object[] { authToken, body };
                return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.CouponsAvailableResponse>>) requestBuilder.BuildRestResultFuncForMethod("GetAvailableCoupons", new global::System.Type[] { typeof(string), typeof(global::VelreVel.AppBackend.Model.AppUserBasedRequest) } )(Client, arguments);
            }
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task SendCouponViewEvent(string authToken, global::VelreVel.AppBackend.Model.CouponViewEvent body)
            {
                var arguments = new object[] { authToken, body };
                return (global::System.Threading.Tasks.Task) requestBuilder.BuildRestResultFuncForMethod("SendCouponViewEvent", new global::System.Type[] { typeof(string), typeof(global::VelreVel.AppBackend.Model.CouponViewEvent) } )(Client, arguments);
            }
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task Activatecoupon(string authToken, global::VelreVel.AppBackend.Model.CouponActivationRequest body)
            {
                var arguments = new object[] { authToken, body };
                return (global::System.Threading.Tasks.Task) requestBuilder.BuildRestResultFuncForMethod("Activatecoupon", new global::System.Type[] { typeof(string), typeof(global::VelreVel.AppBackend.Model.CouponActivationRequest) } )(Client, arguments);
            }
            

			#if (NET5_0_OR_GREATER && !NETSTANDARD)
			/// <inheritdoc />
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
			[global::System.Reflection.Obfuscation(Exclude=true)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.IEnumerable<global::VelreVel.AppBackend.Model.CouponDetails>>> global::VelreVel.AppBackend.Api.Interfaces.ICouponApi.GetCoupons(string authToken, string langCode, global::VelreVel.AppBackend.Model.AppUserBasedRequest body)
			{
				var arguments = new object[] { authToken, langCode, body };
				return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.IEnumerable<global::VelreVel.AppBackend.Model.CouponDetails>>>) requestBuilder.BuildRestResultFuncForMethod("GetCoupons", new global::System.Type[] { typeof(string), typeof(string), typeof(global::VelreVel.AppBackend.Model.AppUserBasedRequest) } )(Client, arguments);
			}
			#endif
			

			#if (NET5_0_OR_GREATER && !NETSTANDARD)
			/// <inheritdoc />
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
			[global::System.Reflection.Obfuscation(Exclude=true)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.CouponsAvailableResponse>> global::VelreVel.AppBackend.Api.Interfaces.ICouponApi.GetAvailableCoupons(string authToken, global::VelreVel.AppBackend.Model.AppUserBasedRequest body)
			{
				var arguments = new object[] { authToken, body };
				return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.CouponsAvailableResponse>>) requestBuilder.BuildRestResultFuncForMethod("GetAvailableCoupons", new global::System.Type[] { typeof(string), typeof(global::VelreVel.AppBackend.Model.AppUserBasedRequest) } )(Client, arguments);
			}
			#endif
			

			#if (NET5_0_OR_GREATER && !NETSTANDARD)
			/// <inheritdoc />
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
			[global::System.Reflection.Obfuscation(Exclude=true)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			global::System.Threading.Tasks.Task global::VelreVel.AppBackend.Api.Interfaces.ICouponApi.SendCouponViewEvent(string authToken, global::VelreVel.AppBackend.Model.CouponViewEvent body)
			{
				var arguments = new object[] { authToken, body };
				return (global::System.Threading.Tasks.Task) requestBuilder.BuildRestResultFuncForMethod("SendCouponViewEvent", new global::System.Type[] { typeof(string), typeof(global::VelreVel.AppBackend.Model.CouponViewEvent) } )(Client, arguments);
			}
			#endif
			

			#if (NET5_0_OR_GREATER && !NETSTANDARD)
			/// <inheritdoc />
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
			[global::System.Reflection.Obfuscation(Exclude=true)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			global::System.Threading.Tasks.Task global::VelreVel.AppBackend.Api.Interfaces.ICouponApi.Activatecoupon(string authToken, global::VelreVel.AppBackend.Model.CouponActivationRequest body)
			{
				var arguments = new object[] { authToken, body };
				return (global::System.Threading.Tasks.Task) requestBuilder.BuildRestResultFuncForMethod("Activatecoupon", new global::System.Type[] { typeof(string), typeof(global::VelreVel.AppBackend.Model.CouponActivationRequest) } )(Client, arguments);
			}
			#endif
        }
        /// <inheritdoc />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        class VelreVelAppBackendApiInterfacesIEmployeeApi : global::VelreVel.AppBackend.Api.Interfaces.IEmployeeApi
        {
            readonly IRequestBuilder requestBuilder;

            public global::System.Net.Http.HttpClient Client { get; }
            /// <inheritdoc />
            public VelreVelAppBackendApiInterfacesIEmployeeApi(global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.EmployeeVerificationResponse>> Verify(string authToken, global::VelreVel.AppBackend.Model.EmployeeVerificationRequest body)
            {
                var arguments = new object[] { authToken, body };
                return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.EmployeeVerificationResponse>>) requestBuilder.BuildRestResultFuncForMethod("Verify", new global::System.Type[] { typeof(string), typeof(global::VelreVel.AppBackend.Model.EmployeeVerificationRequest) } )(Client, arguments);
            }
            

			#if (NET5_0_OR_GREATER && !NETSTANDARD)
			/// <inheritdoc />
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
			[global::System.Reflection.Obfuscation(Exclude=true)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.EmployeeVerificationResponse>> global::VelreVel.AppBackend.Api.Interfaces.IEmployeeApi.Verify(string authToken, global::VelreVel.AppBackend.Model.EmployeeVerificationRequest body)
			{
				var arguments = new object[] { authToken, body };
				return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.EmployeeVerificationResponse>>) requestBuilder.BuildRestResultFuncForMethod("Verify", new global::System.Type[] { typeof(string), typeof(global::VelreVel.AppBackend.Model.EmployeeVerificationRequest) } )(Client, arguments);
			}
			#endif
        }
        /// <inheritdoc />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        class VelreVelAppBackendApiInterfacesIFeedApi : global::VelreVel.AppBackend.Api.Interfaces.IFeedApi
        {
            readonly IRequestBuilder requestBuilder;

            public global::System.Net.Http.HttpClient Client { get; }
            /// <inheritdoc />
            public VelreVelAppBackendApiInterfacesIFeedApi(global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.IEnumerable<global::VelreVel.AppBackend.Model.FeedItem>>> GetFeed(string authToken, string bkz, global::System.DateTime dateStart, global::System.DateTime dateEnd)
            {
                var arguments = new object[] { authToken, bkz, dateStart, dateEnd };
                return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.IEnumerable<global::VelreVel.AppBackend.Model.FeedItem>>>) requestBuilder.BuildRestResultFuncForMethod("GetFeed", new global::System.Type[] { typeof(string), typeof(string), typeof(global::System.DateTime), typeof(global::System.DateTime) } )(Client, arguments);
            }
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.IEnumerable<global::VelreVel.AppBackend.Model.FeedItem>>> GetTranslatedFeed(string authToken, string bkz, global::System.DateTime dateStart, global::System.DateTime dateEnd, string langCode)
            {
                var arguments = new object[] { authToken, bkz, dateStart, dateEnd, langCode };
                return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.IEnumerable<global::VelreVel.AppBackend.Model.FeedItem>>>) requestBuilder.BuildRestResultFuncForMethod("GetTranslatedFeed", new global::System.Type[] { typeof(string), typeof(string), typeof(global::System.DateTime), typeof(global::System.DateTime), typeof(string) } )(Client, arguments);
            }
            

			#if (NET5_0_OR_GREATER && !NETSTANDARD)
			/// <inheritdoc />
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
			[global::System.Reflection.Obfuscation(Exclude=true)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.IEnumerable<global::VelreVel.AppBackend.Model.FeedItem>>> global::VelreVel.AppBackend.Api.Interfaces.IFeedApi.GetFeed(string authToken, string bkz, global::System.DateTime dateStart, global::System.DateTime dateEnd)
			{
				var arguments = new object[] { authToken, bkz, dateStart, dateEnd };
				return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.IEnumerable<global::VelreVel.AppBackend.Model.FeedItem>>>) requestBuilder.BuildRestResultFuncForMethod("GetFeed", new global::System.Type[] { typeof(string), typeof(string), typeof(global::System.DateTime), typeof(global::System.DateTime) } )(Client, arguments);
			}
			#endif
			

			#if (NET5_0_OR_GREATER && !NETSTANDARD)
			/// <inheritdoc />
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
			[global::System.Reflection.Obfuscation(Exclude=true)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.IEnumerable<global::VelreVel.AppBackend.Model.FeedItem>>> global::VelreVel.AppBackend.Api.Interfaces.IFeedApi.GetTranslatedFeed(string authToken, string bkz, global::System.DateTime dateStart, global::System.DateTime dateEnd, string langCode)
			{
				var arguments = new object[] { authToken, bkz, dateStart, dateEnd, langCode };
				return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.IEnumerable<global::VelreVel.AppBackend.Model.FeedItem>>>) requestBuilder.BuildRestResultFuncForMethod("GetTranslatedFeed", new global::System.Type[] { typeof(string), typeof(string), typeof(global::System.DateTime), typeof(global::System.DateTime), typeof(string) } )(Client, arguments);
			}
			#endif
        }
        /// <inheritdoc />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        class VelreVelAppBackendApiInterfacesIGeofenceApi : global::VelreVel.AppBackend.Api.Interfaces.IGeofenceApi
        {
            readonly IRequestBuilder requestBuilder;

            public global::System.Net.Http.HttpClient Client { get; }
            /// <inheritdoc />
            public VelreVelAppBackendApiInterfacesIGeofenceApi(global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.IEnumerable<global::VelreVel.AppBackend.Model.GeofenceRegion>>> GetGeofences(string authToken)
            {
                var arguments = new object[] { authToken };
                return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.IEnumerable<global::VelreVel.AppBackend.Model.GeofenceRegion>>>) requestBuilder.BuildRestResultFuncForMethod("GetGeofences", new global::System.Type[] { typeof(string) } )(Client, arguments);
            }
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task SubmitGeofenceEvent(global::VelreVel.AppBackend.Model.GeofenceEventRequest body, string authToken)
            {
                var arguments = new object[] { body, authToken };
                return (global::System.Threading.Tasks.Task) requestBuilder.BuildRestResultFuncForMethod("SubmitGeofenceEvent", new global::System.Type[] { typeof(global::VelreVel.AppBackend.Model.GeofenceEventRequest), typeof(string) } )(Client, arguments);
            }
            

			#if (NET5_0_OR_GREATER && !NETSTANDARD)
			/// <inheritdoc />
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
			[global::System.Reflection.Obfuscation(Exclude=true)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.IEnumerable<global::VelreVel.AppBackend.Model.GeofenceRegion>>> global::VelreVel.AppBackend.Api.Interfaces.IGeofenceApi.GetGeofences(string authToken)
			{
				var arguments = new object[] { authToken };
				return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.IEnumerable<global::VelreVel.AppBackend.Model.GeofenceRegion>>>) requestBuilder.BuildRestResultFuncForMethod("GetGeofences", new global::System.Type[] { typeof(string) } )(Client, arguments);
			}
			#endif
			

			#if (NET5_0_OR_GREATER && !NETSTANDARD)
			/// <inheritdoc />
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
			[global::System.Reflection.Obfuscation(Exclude=true)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			global::System.Threading.Tasks.Task global::VelreVel.AppBackend.Api.Interfaces.IGeofenceApi.SubmitGeofenceEvent(global::VelreVel.AppBackend.Model.GeofenceEventRequest body, string authToken)
			{
				var arguments = new object[] { body, authToken };
				return (global::System.Threading.Tasks.Task) requestBuilder.BuildRestResultFuncForMethod("SubmitGeofenceEvent", new global::System.Type[] { typeof(global::VelreVel.AppBackend.Model.GeofenceEventRequest), typeof(string) } )(Client, arguments);
			}
			#endif
        }
        /// <inheritdoc />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        class VelreVelAppBackendApiInterfacesINoticeApi : global::VelreVel.AppBackend.Api.Interfaces.INoticeApi
        {
            readonly IRequestBuilder requestBuilder;

            public global::System.Net.Http.HttpClient Client { get; }
            /// <inheritdoc />
            public VelreVelAppBackendApiInterfacesINoticeApi(global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.AppNoticeModel>> GetNotice(string authToken, string appId, string platform)
            {
                var arguments = new object[] { authToken, appId, platform };
                return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.AppNoticeModel>>) requestBuilder.BuildRestResultFuncForMethod("GetNotice", new global::System.Type[] { typeof(string), typeof(string), typeof(string) } )(Client, arguments);
            }
            

			#if (NET5_0_OR_GREATER && !NETSTANDARD)
			/// <inheritdoc />
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
			[global::System.Reflection.Obfuscation(Exclude=true)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.AppNoticeModel>> global::VelreVel.AppBackend.Api.Interfaces.INoticeApi.GetNotice(string authToken, string appId, string platform)
			{
				var arguments = new object[] { authToken, appId, platform };
				return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.AppNoticeModel>>) requestBuilder.BuildRestResultFuncForMethod("GetNotice", new global::System.Type[] { typeof(string), typeof(string), typeof(string) } )(Client, arguments);
			}
			#endif
        }
        /// <inheritdoc />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        class VelreVelAppBackendApiInterfacesIOffersApi : global::VelreVel.AppBackend.Api.Interfaces.IOffersApi
        {
            readonly IRequestBuilder requestBuilder;

            public global::System.Net.Http.HttpClient Client { get; }
            /// <inheritdoc />
            public VelreVelAppBackendApiInterfacesIOffersApi(global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::QualaLia.Schemas.Offers.OffersSchema>> GetOffers(string authToken, string bkz, int page, string langCode)
            {
                var arguments = new object[] { authToken, bkz, page, langCode };
                return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::QualaLia.Schemas.Offers.OffersSchema>>) requestBuilder.BuildRestResultFuncForMethod("GetOffers", new global::System.Type[] { typeof(string), typeof(string), typeof(int), typeof(string) } )(Client, arguments);
            }
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.CategorySchemaModel>> GetCategories(string authToken, string type, string bkz, string langCode)
            {
                var arguments = new object[] { authToken, type, bkz, langCode };
                return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.CategorySchemaModel>>) requestBuilder.BuildRestResultFuncForMethod("GetCategories", new global::System.Type[] { typeof(string), typeof(string), typeof(string), typeof(string) } )(Client, arguments);
            }
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::QualaLia.Schemas.Offers.OffersSchema>> GetOffersByCategory(string authToken, string categoryId, string bkz, string langCode)
            {
                var arguments = new object[] { authToken, categoryId, bkz, langCode };
                return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::QualaLia.Schemas.Offers.OffersSchema>>) requestBuilder.BuildRestResultFuncForMethod("GetOffersByCategory", new global::System.Type[] { typeof(string), typeof(string), typeof(string), typeof(string) } )(Client, arguments);
            }
            

			#if (NET5_0_OR_GREATER && !NETSTANDARD)
			/// <inheritdoc />
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
			[global::System.Reflection.Obfuscation(Exclude=true)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::QualaLia.Schemas.Offers.OffersSchema>> global::VelreVel.AppBackend.Api.Interfaces.IOffersApi.GetOffers(string authToken, string bkz, int page, string langCode)
			{
				var arguments = new object[] { authToken, bkz, page, langCode };
				return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::QualaLia.Schemas.Offers.OffersSchema>>) requestBuilder.BuildRestResultFuncForMethod("GetOffers", new global::System.Type[] { typeof(string), typeof(string), typeof(int), typeof(string) } )(Client, arguments);
			}
			#endif
			

			#if (NET5_0_OR_GREATER && !NETSTANDARD)
			/// <inheritdoc />
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
			[global::System.Reflection.Obfuscation(Exclude=true)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.CategorySchemaModel>> global::VelreVel.AppBackend.Api.Interfaces.IOffersApi.GetCategories(string authToken, string type, string bkz, string langCode)
			{
				var arguments = new object[] { authToken, type, bkz, langCode };
				return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.CategorySchemaModel>>) requestBuilder.BuildRestResultFuncForMethod("GetCategories", new global::System.Type[] { typeof(string), typeof(string), typeof(string), typeof(string) } )(Client, arguments);
			}
			#endif
			

			#if (NET5_0_OR_GREATER && !NETSTANDARD)
			/// <inheritdoc />
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
			[global::System.Reflection.Obfuscation(Exclude=true)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::QualaLia.Schemas.Offers.OffersSchema>> global::VelreVel.AppBackend.Api.Interfaces.IOffersApi.GetOffersByCategory(string authToken, string categoryId, string bkz, string langCode)
			{
				var arguments = new object[] { authToken, categoryId, bkz, langCode };
				return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::QualaLia.Schemas.Offers.OffersSchema>>) requestBuilder.BuildRestResultFuncForMethod("GetOffersByCategory", new global::System.Type[] { typeof(string), typeof(string), typeof(string), typeof(string) } )(Client, arguments);
			}
			#endif
        }
        /// <inheritdoc />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        class VelreVelAppBackendApiInterfacesIPushApi : global::VelreVel.AppBackend.Api.Interfaces.IPushApi
        {
            readonly IRequestBuilder requestBuilder;

            public global::System.Net.Http.HttpClient Client { get; }
            /// <inheritdoc />
            public VelreVelAppBackendApiInterfacesIPushApi(global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.RegisteredPushUser>> GetPushUser(string id, string authToken)
            {
                var arguments = new object[] { id, authToken };
                return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.RegisteredPushUser>>) requestBuilder.BuildRestResultFuncForMethod("GetPushUser", new global::System.Type[] { typeof(string), typeof(string) } )(Client, arguments);
            }
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task CreatePushUser(global::VelreVel.AppBackend.Model.RegisteredPushUser body, string authToken)
            {
                var arguments = new object[] { body, authToken };
                return (global::System.Threading.Tasks.Task) requestBuilder.BuildRestResultFuncForMethod("CreatePushUser", new global::System.Type[] { typeof(global::VelreVel.AppBackend.Model.RegisteredPushUser), typeof(string) } )(Client, arguments);
            }
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task UpdatePushUser(string id, global::VelreVel.AppBackend.Model.RegisteredPushUser body, string authToken)
            {
                var arguments = new object[] { id, body, authToken };
                return (global::System.Threading.Tasks.Task) requestBuilder.BuildRestResultFuncForMethod("UpdatePushUser", new global::System.Type[] { typeof(string), typeof(global::VelreVel.AppBackend.Model.RegisteredPushUser), typeof(string) } )(Client, arguments);
            }
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task DeletePushUser(string id, string authToken)
            {
                var arguments = new object[] { id, authToken };
                return (global::System.Threading.Tasks.Task) requestBuilder.BuildRestResultFuncForMethod("DeletePushUser", new global::System.Type[] { typeof(string), typeof(string) } )(Client, arguments);
            }
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task SendViaOneSignal(global::VelreVel.AppBackend.Model.OneSignalUserNotificationModel body, string authToken)
            {
                var arguments = new object[] { body, authToken };
                return (global::System.Threading.Tasks.Task) requestBuilder.BuildRestResultFuncForMethod("SendViaOneSignal", new global::System.Type[] { typeof(global::VelreVel.AppBackend.Model.OneSignalUserNotificationModel), typeof(string) } )(Client, arguments);
            }
            

			#if (NET5_0_OR_GREATER && !NETSTANDARD)
			/// <inheritdoc />
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
			[global::System.Reflection.Obfuscation(Exclude=true)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.RegisteredPushUser>> global::VelreVel.AppBackend.Api.Interfaces.IPushApi.GetPushUser(string id, string authToken)
			{
				var arguments = new object[] { id, authToken };
				return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.RegisteredPushUser>>) requestBuilder.BuildRestResultFuncForMethod("GetPushUser", new global::System.Type[] { typeof(string), typeof(string) } )(Client, arguments);
			}
			#endif
			

			#if (NET5_0_OR_GREATER && !NETSTANDARD)
			/// <inheritdoc />
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
			[global::System.Reflection.Obfuscation(Exclude=true)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			global::System.Threading.Tasks.Task global::VelreVel.AppBackend.Api.Interfaces.IPushApi.CreatePushUser(global::VelreVel.AppBackend.Model.RegisteredPushUser body, string authToken)
			{
				var arguments = new object[] { body, authToken };
				return (global::System.Threading.Tasks.Task) requestBuilder.BuildRestResultFuncForMethod("CreatePushUser", new global::System.Type[] { typeof(global::VelreVel.AppBackend.Model.RegisteredPushUser), typeof(string) } )(Client, arguments);
			}
			#endif
			

			#if (NET5_0_OR_GREATER && !NETSTANDARD)
			/// <inheritdoc />
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
			[global::System.Reflection.Obfuscation(Exclude=true)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			global::System.Threading.Tasks.Task global::VelreVel.AppBackend.Api.Interfaces.IPushApi.UpdatePushUser(string id, global::VelreVel.AppBackend.Model.RegisteredPushUser body, string authToken)
			{
				var arguments = new object[] { id, body, authToken };
				return (global::System.Threading.Tasks.Task) requestBuilder.BuildRestResultFuncForMethod("UpdatePushUser", new global::System.Type[] { typeof(string), typeof(global::VelreVel.AppBackend.Model.RegisteredPushUser), typeof(string) } )(Client, arguments);
			}
			#endif
			

			#if (NET5_0_OR_GREATER && !NETSTANDARD)
			/// <inheritdoc />
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
			[global::System.Reflection.Obfuscation(Exclude=true)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			global::System.Threading.Tasks.Task global::VelreVel.AppBackend.Api.Interfaces.IPushApi.DeletePushUser(string id, string authToken)
			{
				var arguments = new object[] { id, authToken };
				return (global::System.Threading.Tasks.Task) requestBuilder.BuildRestResultFuncForMethod("DeletePushUser", new global::System.Type[] { typeof(string), typeof(string) } )(Client, arguments);
			}
			#endif
			

			#if (NET5_0_OR_GREATER && !NETSTANDARD)
			/// <inheritdoc />
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
			[global::System.Reflection.Obfuscation(Exclude=true)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			global::System.Threading.Tasks.Task global::VelreVel.AppBackend.Api.Interfaces.IPushApi.SendViaOneSignal(global::VelreVel.AppBackend.Model.OneSignalUserNotificationModel body, string authToken)
			{
				var arguments = new object[] { body, authToken };
				return (global::System.Threading.Tasks.Task) requestBuilder.BuildRestResultFuncForMethod("SendViaOneSignal", new global::System.Type[] { typeof(global::VelreVel.AppBackend.Model.OneSignalUserNotificationModel), typeof(string) } )(Client, arguments);
			}
			#endif
        }
        /// <inheritdoc />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        class VelreVelAppBackendApiInterfacesIStores : global::VelreVel.AppBackend.Api.Interfaces.IStores
        {
            readonly IRequestBuilder requestBuilder;

            public global::System.Net.Http.HttpClient Client { get; }
            /// <inheritdoc />
            public VelreVelAppBackendApiInterfacesIStores(global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::VelreVel.AppBackend.Model.StoreInfoModel>>> GetAllStores(string authToken)
            {
                var arguments = new object[] { authToken };
                return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::VelreVel.AppBackend.Model.StoreInfoModel>>>) requestBuilder.BuildRestResultFuncForMethod("GetAllStores", new global::System.Type[] { typeof(string) } )(Client, arguments);
            }
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.StoreInfoModel>> GetStoreByBkz(string authToken, string id)
            {
                var arguments = new object[] { authToken, id };
                return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.StoreInfoModel>>) requestBuilder.BuildRestResultFuncForMethod("GetStoreByBkz", new global::System.Type[] { typeof(string), typeof(string) } )(Client, arguments);
            }
            

			#if (NET5_0_OR_GREATER && !NETSTANDARD)
			/// <inheritdoc />
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
			[global::System.Reflection.Obfuscation(Exclude=true)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::VelreVel.AppBackend.Model.StoreInfoModel>>> global::VelreVel.AppBackend.Api.Interfaces.IStores.GetAllStores(string authToken)
			{
				var arguments = new object[] { authToken };
				return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.List<global::VelreVel.AppBackend.Model.StoreInfoModel>>>) requestBuilder.BuildRestResultFuncForMethod("GetAllStores", new global::System.Type[] { typeof(string) } )(Client, arguments);
			}
			#endif
			

			#if (NET5_0_OR_GREATER && !NETSTANDARD)
			/// <inheritdoc />
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
			[global::System.Reflection.Obfuscation(Exclude=true)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.StoreInfoModel>> global::VelreVel.AppBackend.Api.Interfaces.IStores.GetStoreByBkz(string authToken, string id)
			{
				var arguments = new object[] { authToken, id };
				return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.StoreInfoModel>>) requestBuilder.BuildRestResultFuncForMethod("GetStoreByBkz", new global::System.Type[] { typeof(string), typeof(string) } )(Client, arguments);
			}
			#endif
        }
        /// <inheritdoc />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude=true)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        class VelreVelAppBackendApiInterfacesIVersionApi : global::VelreVel.AppBackend.Api.Interfaces.IVersionApi
        {
            readonly IRequestBuilder requestBuilder;

            public global::System.Net.Http.HttpClient Client { get; }
            /// <inheritdoc />
            public VelreVelAppBackendApiInterfacesIVersionApi(global::System.Net.Http.HttpClient client, IRequestBuilder requestBuilder)
            {
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.IEnumerable<global::VelreVel.AppBackend.Model.VersionInfo>>> GetVersions(string authToken)
            {
                var arguments = new object[] { authToken };
                return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.IEnumerable<global::VelreVel.AppBackend.Model.VersionInfo>>>) requestBuilder.BuildRestResultFuncForMethod("GetVersions", new global::System.Type[] { typeof(string) } )(Client, arguments);
            }
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.DeviceData>> UploadDeviceInfo(global::VelreVel.AppBackend.Model.DeviceData body, string authToken)
            {
                var arguments = new object[] { body, authToken };
                return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.DeviceData>>) requestBuilder.BuildRestResultFuncForMethod("UploadDeviceInfo", new global::System.Type[] { typeof(global::VelreVel.AppBackend.Model.DeviceData), typeof(string) } )(Client, arguments);
            }
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.IEnumerable<global::VelreVel.AppBackend.Model.VersionInfo>>> GetLatestVersion(string appid, string platform, string authToken)
            {
                var arguments = new object[] { appid, platform, authToken };
                return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.IEnumerable<global::VelreVel.AppBackend.Model.VersionInfo>>>) requestBuilder.BuildRestResultFuncForMethod("GetLatestVersion", new global::System.Type[] { typeof(string), typeof(string), typeof(string) } )(Client, arguments);
            }
            
            /// <inheritdoc />
            public global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.IEnumerable<global::VelreVel.AppBackend.Model.VersionInfo>>> GetVersion(string id, string authToken)
            {
                var arguments = new object[] { id, authToken };
                return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.IEnumerable<global::VelreVel.AppBackend.Model.VersionInfo>>>) requestBuilder.BuildRestResultFuncForMethod("GetVersion", new global::System.Type[] { typeof(string), typeof(string) } )(Client, arguments);
            }
            

			#if (NET5_0_OR_GREATER && !NETSTANDARD)
			/// <inheritdoc />
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
			[global::System.Reflection.Obfuscation(Exclude=true)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.IEnumerable<global::VelreVel.AppBackend.Model.VersionInfo>>> global::VelreVel.AppBackend.Api.Interfaces.IVersionApi.GetVersions(string authToken)
			{
				var arguments = new object[] { authToken };
				return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.IEnumerable<global::VelreVel.AppBackend.Model.VersionInfo>>>) requestBuilder.BuildRestResultFuncForMethod("GetVersions", new global::System.Type[] { typeof(string) } )(Client, arguments);
			}
			#endif
			

			#if (NET5_0_OR_GREATER && !NETSTANDARD)
			/// <inheritdoc />
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
			[global::System.Reflection.Obfuscation(Exclude=true)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.DeviceData>> global::VelreVel.AppBackend.Api.Interfaces.IVersionApi.UploadDeviceInfo(global::VelreVel.AppBackend.Model.DeviceData body, string authToken)
			{
				var arguments = new object[] { body, authToken };
				return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::VelreVel.AppBackend.Model.DeviceData>>) requestBuilder.BuildRestResultFuncForMethod("UploadDeviceInfo", new global::System.Type[] { typeof(global::VelreVel.AppBackend.Model.DeviceData), typeof(string) } )(Client, arguments);
			}
			#endif
			

			#if (NET5_0_OR_GREATER && !NETSTANDARD)
			/// <inheritdoc />
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
			[global::System.Reflection.Obfuscation(Exclude=true)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.IEnumerable<global::VelreVel.AppBackend.Model.VersionInfo>>> global::VelreVel.AppBackend.Api.Interfaces.IVersionApi.GetLatestVersion(string appid, string platform, string authToken)
			{
				var arguments = new object[] { appid, platform, authToken };
				return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.IEnumerable<global::VelreVel.AppBackend.Model.VersionInfo>>>) requestBuilder.BuildRestResultFuncForMethod("GetLatestVersion", new global::System.Type[] { typeof(string), typeof(string), typeof(string) } )(Client, arguments);
			}
			#endif
			

			#if (NET5_0_OR_GREATER && !NETSTANDARD)
			/// <inheritdoc />
			[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			[global::System.Diagnostics.DebuggerNonUserCode]
			[global::VelreVel.AppBackendRefitInternalGenerated.Preserve]
			[global::System.Reflection.Obfuscation(Exclude=true)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.IEnumerable<global::VelreVel.AppBackend.Model.VersionInfo>>> global::VelreVel.AppBackend.Api.Interfaces.IVersionApi.GetVersion(string id, string authToken)
			{
				var arguments = new object[] { id, authToken };
				return (global::System.Threading.Tasks.Task<global::Refit.ApiResponse<global::System.Collections.Generic.IEnumerable<global::VelreVel.AppBackend.Model.VersionInfo>>>) requestBuilder.BuildRestResultFuncForMethod("GetVersion", new global::System.Type[] { typeof(string), typeof(string) } )(Client, arguments);
			}
			#endif
        }
    }
}
#pragma warning restore
