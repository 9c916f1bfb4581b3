using System.Diagnostics;

namespace RenbeTro.BaseApi.Logging
{
    /// <summary>
    /// The components' debug log: one line per message, with its tag and level.
    /// </summary>
    public class Logging
    {
        public enum EventLevel { INFO, WARN, ERROR }

        public static Logging Instance { get; } = new Logging();

        private Logging() { }

        public void DebugMessage(string tag, EventLevel level, string message)
        {
            Debug.WriteLine($"[{level}] {tag}: {message}");
        }
    }

    /// <summary>
    /// Logs each request and its answer, and hands them on.
    /// </summary>
    public class HttpLoggingHandler : DelegatingHandler
    {
        public HttpLoggingHandler(HttpMessageHandler innerHandler) : base(innerHandler) { }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            Logging.Instance.DebugMessage(nameof(HttpLoggingHandler), Logging.EventLevel.INFO, $"{request.Method} {request.RequestUri}");
            var response = await base.SendAsync(request, cancellationToken);
            Logging.Instance.DebugMessage(nameof(HttpLoggingHandler), Logging.EventLevel.INFO, $"{(int)response.StatusCode} {request.RequestUri}");
            return response;
        }
    }
}
