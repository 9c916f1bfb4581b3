/*
 * Holds the URL of the page a web view last loaded. Every set, even with an unchanged value, first
 * calls the subclass hook OnCurrentUrlChanged and then raises SiteLoaded.
 */
using renbetro.Base.Hybrid.Interfaces;

namespace renbetro.Base.Hybrid;

public abstract class BaseScriptManager : IScriptManager
{
    private string _currentUrl;

    public event EventHandler SiteLoaded;

    /// <summary>Set by the HybridView when a page has loaded.</summary>
    public string CurrentUrl
    {
        get => _currentUrl;
        set
        {
            _currentUrl = value;
            OnCurrentUrlChanged();
            SiteLoaded?.Invoke(this, EventArgs.Empty);
        }
    }

    protected abstract void OnCurrentUrlChanged();
}
