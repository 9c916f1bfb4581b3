/*
 * Shows a 24 by 24 share icon. Tapping it logs an analytics event carrying Reference, then opens
 * the platform share sheet with Title, Text and Subject.
 */
using Real.AppAnalytics;
using renbetro.Resources.Strings;

namespace renbetro.Components.Views;

/// <summary>Share icon: opens the share sheet with Title, Text and Subject; Reference names the shared item in analytics.</summary>
public class ShareButton : ContentView
{
    public string Title { get; set; }

    public string Text { get; set; }

    public string Subject { get; set; }

    public string Reference { get; set; }

    public ShareButton()
    {
        var icon = new Image { Source = "share.png", HeightRequest = 24, WidthRequest = 24 };
        var tap = new TapGestureRecognizer();
        tap.Tapped += OnTapped;
        icon.GestureRecognizers.Add(tap);
        Content = icon;
    }

    /// <summary>
    /// This is async void, so failures, including those of the share request, are caught here; the
    /// event caller can't await them.
    /// </summary>
    private async void OnTapped(object sender, TappedEventArgs e)
    {
        var tag = $"{this}.OnTapped";
        try
        {
            // With no Text the tap does nothing: no event is logged and no sheet opens.
            if (string.IsNullOrEmpty(Text))
                return;

            // A missing Reference is logged as an empty string.
            Analytics.Instance.OnCustomEvent(CustomEvents.ShareButtonTapped, new Dictionary<string, string>
            {
                { CustomEventProperties.ShareButtonReference, Reference ?? string.Empty }
            });

            await Share.Default.RequestAsync(new ShareTextRequest { Title = Title, Text = Text, Subject = Subject });
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }
}
