/*
 * Drives a promotion page shown in a WebView. The feed item is picked by index from the feed
 * service through a query parameter. The WebView URL is derived from visibility and redirect
 * state. When the page appears, the playout shows the configured white page first. Once navigation
 * reaches a URL containing "empty.html", the view switches to the promotion link with tracking
 * parameters. On the first load of that link, an SSO login script runs and the page reloads 500 ms
 * later. When the page disappears, the intro shows again and the JavaScript evaluator is dropped.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using EventBus.Maui;
using EventBus.Maui.Interfaces;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;
using renbetro.Base.Hybrid.Interfaces;
using renbetro.Base.ViewModels;
using renbetro.Customer.Dashboard.Helper;
using VelreVel.AppBackend.Model;
using renbetro.Events;
using renbetro.Services.FeedApi;

namespace renbetro.Customer.Dashboard.ViewModels
{
    [QueryProperty(nameof(FeedItemId), nameof(FeedItemId))]
    public partial class PromotionPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Stays true until the first navigation to the promotion link runs the login script. Only
        /// the constructor sets it to true, so that path runs once per instance.
        /// </summary>
        private bool _firstRequest;
        /// <summary>
        /// False selects the white page and true selects the promotion link. Reaching empty.html
        /// sets it, and ShowIntro and ShowPlayout reset it.
        /// </summary>
        private bool _redirect;

        private readonly IFeedApiService _feedApiService;

        [ObservableProperty]
        private FeedItem promotionItem;
        
        [ObservableProperty]
        private bool isPlayoutVisible;

        [ObservableProperty]
        private bool isIntroVisible;

        [ObservableProperty]
        private Func<string, Task<string>> evaluateJavascript;

        private ISubscription<NavigateBackEvent> NavBackSub { get; set; }

        private string _feedItemId;

        public string FeedItemId
        {
            get => _feedItemId;
            set
            {
                _feedItemId = Uri.UnescapeDataString(value ?? string.Empty);

                // The decoded value is used as a list position, so "3" selects FeedItemsList[3].
                // Nothing changes when the id is empty or the list is null or empty.
                if (!string.IsNullOrEmpty(_feedItemId) && _feedApiService.FeedItemsList != null && _feedApiService.FeedItemsList.Count > 0)
                {
                    int index = int.Parse(_feedItemId);

                    PromotionItem = _feedApiService.FeedItemsList[index];

                    OnPropertyChanged(nameof(PromotionItem));
                }
            }
        }

        /// <summary>
        /// Null unless the item has a link and playout is visible. Otherwise it is the white page
        /// until _redirect becomes true, then the tracked promotion link.
        /// </summary>
        public string WebViewURL => IsPromotionUrlSet(PromotionItem) && IsPlayoutVisible
                                    ? _redirect
                                        ? ConstructURL()
                                        : WhitePageHelper.GetWhitePageUrl()
                                    : null;

        private IScriptManager _scriptManager;

        public IScriptManager ScriptManager
        {
            get => _scriptManager;
            set
            {
                // Assigning the same instance raises no change notification.
                if (_scriptManager == value)
                {
                    return;
                }

                _scriptManager = value;
                OnPropertyChanged();
            }
        }

        public PromotionPageViewModel(IFeedApiService feedApiService)
        {
            ScriptManager = new PromotionScriptManager();
            ScriptManager.SiteLoaded += OnSiteLoaded;
            
            _firstRequest = true;
            _redirect = false;

            _feedApiService = feedApiService;
        }

        public void OnPageAppearing(EventArgs e)
        {
            // A new subscription is made on each appearance, and OnNavigateBack unsubscribes this
            // handle before calling back here.
            NavBackSub = MessageBus.Instance.Subscribe<NavigateBackEvent>(OnNavigateBack);

            ShowPlayout();            
        }
        
        public void OnPageDisappearing(EventArgs e)
        {
            ShowIntro();
            
            // Cleared so the timer's null-conditional invoke does nothing after the page has gone.
            EvaluateJavascript = null;
        }

        private void OnSiteLoaded(object sender, EventArgs e)
        {
            Track.Info(this + ".OnSiteLoaded", "Loaded: " + ScriptManager.CurrentUrl);

            const string token = "";

            // Unlike OnNavigated, this runs the login script on every site-loaded report whose URL
            // contains the promotion link, not only the first.
            if (ScriptManager.CurrentUrl.Contains(PromotionItem.LinkUrl))
            {
                EvaluateJavascript("real.SSO.ensureOverlayLoaded(function() {real.SSO.loginByToken('" + token + "')});");
            }
        }

        public async void OnNavigated(WebNavigatedEventArgs e)
        {
            string _tag = this + ".OnNavigated";

            Track.Info(_tag, "Loaded: " + e.Url);

            try
            {
                if (e.Url.Contains(PromotionItem.LinkUrl) && _firstRequest)
                {
                    const string token = "";

                    // Cleared before the await, so a navigation arriving meanwhile does not run
                    // the login again.
                    _firstRequest = false;
                    await EvaluateJavascript("real.SSO.ensureOverlayLoaded(function() {real.SSO.loginByToken('" + token + "')});");
                    // One-shot timer: returning false stops it, so the page reloads once, 500 ms
                    // after the login script completes.
                    Dispatcher.GetForCurrentThread().StartTimer(TimeSpan.FromMilliseconds(500), () =>
                    {
                        EvaluateJavascript?.Invoke("location.reload();");
                        return false;
                    });
                }
                else if(e.Url.Contains("empty.html"))
                {
                    // Reaching the placeholder page switches WebViewURL from the white page to the
                    // promotion link, and the notification makes the view load it.
                    _redirect = true;
                    OnPropertyChanged(nameof(WebViewURL));
                }
            }
            catch (Exception ex)
            {
                // Errors from navigation handling, including script evaluation, are logged and not
                // rethrown from this async void handler.
                Track.Exception(_tag, ex);
            }
        }
        
        private bool IsPromotionUrlSet(FeedItem model)
        {
            if (model == null)
            {
                return false;
            }

            if (string.IsNullOrEmpty(model.LinkUrl))
            {
                return false;
            }

            return true;
        }

        private string ConstructURL()
        {
            string _tag = this + ".ConstructURL";
            
            try
            {
                return TrackingGAHelper.AppendParameters(PromotionItem.LinkUrl);
            }
            catch (Exception ex)
            {
                Track.Exception(_tag, ex);
            }

            // Falls back to the bare link when appending the tracking parameters throws.
            return PromotionItem.LinkUrl;
        }

        protected void ShowIntro()
        {
            IsIntroVisible = true;
            IsPlayoutVisible = false;

            // Resetting the redirect makes the next playout start from the white page again.
            _redirect = false;

            OnPropertyChanged(nameof(WebViewURL));
        }

        protected void ShowPlayout()
        {
            IsIntroVisible = false;
            IsPlayoutVisible = true;
            
            _redirect = false;
            
            OnPropertyChanged(nameof(WebViewURL));
        }

        private void OnNavigateBack(NavigateBackEvent e)
        {
            // Drops the current subscription before OnPageAppearing creates a new one, then
            // restarts the playout from the white page.
            MessageBus.Instance.UnSubscribe(NavBackSub);

            OnPageAppearing(EventArgs.Empty);
        }
    }
}
