// Stand-in for Plugin.StoreReview (CrossStoreReview.Current): it writes what it was asked to the console and records it.
namespace Plugin.StoreReview
{
    public interface IStoreReview
    {
        void OpenStoreListing(string appId);
        Task RequestReview(bool testMode);
    }

    public static class CrossStoreReview
    {
        sealed class StoreReview : IStoreReview
        {
            public void OpenStoreListing(string appId)
            {
                lock (Requests) Requests.Add($"OpenStoreListing {appId}");
                Console.WriteLine($"[StoreReview] open store listing {appId}");
            }

            public Task RequestReview(bool testMode)
            {
                lock (Requests) Requests.Add("RequestReview");
                Console.WriteLine("[StoreReview] review requested");
                return Task.CompletedTask;
            }
        }

        /// <summary>What was asked, oldest first: "OpenStoreListing {appId}" or "RequestReview".</summary>
        public static List<string> Requests { get; } = new();

        public static IStoreReview Current { get; } = new StoreReview();
    }
}
