using System.Text;
using Microsoft.Maui.Networking;
using Polly;
using Refit;
using RenbeTro.BaseApi.Logging;

namespace RenbeTro.BaseApi.Abstractions
{
    /// <summary>
    /// Base of every component that talks to a web service: online state, Refit clients, a retry policy.
    /// </summary>
    public class BaseComponent
    {
        public bool IsOnline => Connectivity.Current.NetworkAccess == NetworkAccess.Internet;

        protected AsyncPolicy Policy { get; } = Polly.Policy
            .Handle<HttpRequestException>()
            .WaitAndRetryAsync(2, attempt => TimeSpan.FromMilliseconds(200 * attempt));

        public T GetRestService<T>(string baseUrl)
        {
            var client = new HttpClient(new HttpLoggingHandler(new HttpClientHandler())) { BaseAddress = new Uri(baseUrl) };
            return RestService.For<T>(client);
        }

        public string Base64Encode(string plainText)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(plainText ?? string.Empty));
        }
    }
}
