using CommunityToolkit.Maui.Behaviors;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using renbetro.Base.Views;
using Real.AppAnalytics;
using System.ComponentModel;

namespace renbetro.Customer.StoreDetail.Views;

public partial class ServicesPage : BaseContentPage
{
	public ServicesPage() : base(null)
	{
        InitializeComponent();
        Behaviors.Add(new StatusBarBehavior() { StatusBarColor = Color.FromArgb("#E65028"), StatusBarStyle = CommunityToolkit.Maui.Core.StatusBarStyle.LightContent });
    }

    /// <summary>
    /// Chaining to this() runs InitializeComponent first, so the named elements exist before they
    /// are assigned.
    /// </summary>
    public ServicesPage(string title, string titleImage, List<string> list) : this()
    {
        TitleImageff.Source = titleImage;
        TitleLabel.Text = title;
        ServicesStackLayout.ItemsSource = list;
    }

    /// <summary>
    /// Called when the frame of services gets a property changed
    /// </summary>
    /// <param name="sender">the frame</param>
    /// <param name="e">the event args from the event which triggered</param>
    public void OnServicesFramePropertyChanged(object sender, EventArgs e)
    {
        string tag = this + ".OnCategoryFramePropertyChanged";
        try
        {
            // The parameter is typed EventArgs, so any other event args are ignored here.
            if (e is not PropertyChangedEventArgs property)
                return;
            if (property.PropertyName.Equals("Height")) //get the height property changed
            {
                if (!On<iOS>().SafeAreaInsets().IsEmpty)//if not empty, create a space to get it above the preview modal
                {
                    // The inset is negated, so the frame's bottom margin becomes negative and
                    // extends the frame by that amount. For example, an inset of 34 gives a bottom
                    // margin of -34.
                    SetSafeAreaInsetBottomOnIOS(-On<iOS>().SafeAreaInsets().Bottom);
                }
            }
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }

    /// <summary>
    /// Called when the frame should get a bottom space on iOS
    /// </summary>
    /// <param name="bottom">the bottom space</param>
    public void SetSafeAreaInsetBottomOnIOS(double bottom)
    {
        string tag = this + ".SetSafeAreaInsetBottomOnIOS";
        try
        {
            // The margin is set on the UI thread after this call returns, not synchronously.
            Dispatcher.Dispatch(() =>
            {
                // Left, top and right margins are kept. Only the bottom is replaced.
                ServicesFrame.Margin = new Thickness(ServicesFrame.Margin.Left, ServicesFrame.Margin.Top, ServicesFrame.Margin.Right, bottom);
            });
        }
        catch (Exception ex)
        {
            Track.Exception(tag, ex);
        }
    }

    /// <summary>
    /// Called when the user taps the "x" on the modal, pop back the modal and go back
    /// </summary>
    /// <param name="sender">the sender of the event</param>
    /// <param name="e">the event args from the event which triggered</param>
    public void OnXTapped(object sender, EventArgs e)
    {
        Analytics.Instance.OnNavigateTo("GoBack");
        Shell.Current.Navigation.PopModalAsync();
    }

}
