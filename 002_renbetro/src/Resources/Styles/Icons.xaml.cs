/*
 * Code-behind for the icon resource dictionary that loads its XAML markup.
 */
namespace renbetro.Resources.Styles;

public partial class Icons : ResourceDictionary
{
    public Icons()
    {
        InitializeComponent();
    }
}
