/*
 * Turns a page name from navigation into a title and a URL for a web view. Setting PageName
 * unescapes the name, looks up the URL in the legal section of the configuration and the title in
 * the app resources, and Url then drives Source.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using renbetro.Base.ViewModels;
using renbetro.Services.Configuration;

namespace renbetro.Customer.Account.ViewModels;

public partial class WebViewPageViewModel : ViewModelBase
{
    private readonly IConfigurationService _configurationService;

    [ObservableProperty]
    private string title;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(Source))]
    private string url;

    [ObservableProperty]
    private bool isOnboarding;

    private string _pageName;

    /// <summary>
    /// Recomputed on each Url change through NotifyPropertyChangedFor; an empty Url gives no
    /// source.
    /// </summary>
    public WebViewSource Source => string.IsNullOrEmpty(Url) ? null : new UrlWebViewSource { Url = Url };

    /// <summary>AGB (terms), Datenschutz (privacy) or Impressum (imprint)</summary>
    public string PageName
    {
        get => _pageName;
        set
        {
            var tag = $"{this}.PageName";
            try
            {
                // Navigation values arrive escaped, so "%20" becomes a space. Null becomes empty
                // and falls to the unknown branch.
                _pageName = Uri.UnescapeDataString(value ?? string.Empty);
                var legal = _configurationService.Configuration.Legal;

                var (url, titleKey) = _pageName switch
                {
                    "AGB" => (legal.Terms, "ViewsWebViewPageTitleTerms"),
                    "Datenschutz" => (legal.Privacy, "ViewsWebViewPageTitlePrivacy"),
                    "Impressum" => (legal.Imprint, "ViewsWebViewPageTitleImprint"),
                    _ => (null, null)
                };

                // Reached for an unknown name, or when the configuration has no URL for a known
                // one. Title, Url and the PageName notification stay unchanged, but _pageName
                // keeps the new value.
                if (url == null)
                {
                    Track.Warning(tag, $"unknown page {_pageName}");
                    return;
                }

                // Falls back to the page name itself when the title resource is missing.
                Title = Application.Current?.Resources.TryGetValue(titleKey, out var text) == true ? (string)text : _pageName;
                Url = url;
                OnPropertyChanged();
            }
            catch (Exception ex)
            {
                Track.Exception(tag, ex);
            }
        }
    }

    public WebViewPageViewModel(IConfigurationService configurationService)
    {
        _configurationService = configurationService;
    }
}
