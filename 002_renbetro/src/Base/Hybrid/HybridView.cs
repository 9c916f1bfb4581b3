/*
 * Wraps a WebView so that a view model can run JavaScript in it and learn which page loaded. The
 * constructor pushes the view's own EvaluateJavaScriptAsync out through a one-way-to-source
 * binding. Each successful navigation writes the new URL into the bound script manager, which then
 * raises its SiteLoaded event.
 */
using renbetro.Base.Hybrid.Interfaces;

namespace renbetro.Base.Hybrid;

/// <summary>A WebView that hands its script runner to the view model and tells its script manager each page it loaded.</summary>
public class HybridView : WebView
{
    public static readonly BindableProperty EvaluateJavaScriptProperty = BindableProperty.Create(
        nameof(EvaluateJavaScript), typeof(Func<string, Task<string>>), typeof(HybridView), null, BindingMode.OneWayToSource);

    public static readonly BindableProperty ScriptManagerProperty = BindableProperty.Create(
        nameof(ScriptManager), typeof(IScriptManager), typeof(HybridView), null);

    public Func<string, Task<string>> EvaluateJavaScript
    {
        get => (Func<string, Task<string>>)GetValue(EvaluateJavaScriptProperty);
        set => SetValue(EvaluateJavaScriptProperty, value);
    }

    public IScriptManager ScriptManager
    {
        get => (IScriptManager)GetValue(ScriptManagerProperty);
        set => SetValue(ScriptManagerProperty, value);
    }

    public HybridView()
    {
        EvaluateJavaScript = EvaluateJavaScriptAsync;
        Navigated += (_, e) =>
        {
            // Navigations that don't succeed, and a missing script manager, leave CurrentUrl
            // unchanged.
            if (e.Result == WebNavigationResult.Success && ScriptManager != null)
                ScriptManager.CurrentUrl = e.Url;
        };
    }
}
