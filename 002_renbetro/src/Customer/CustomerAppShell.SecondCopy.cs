/*
 * Declares a parameterless shell constructor that only loads the XAML-defined component tree.
 */
using renbetro.Core.Profile;

namespace renbetro.Customer;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class CustomerAppShell : Shell
{
    public CustomerAppShell()
    {
        InitializeComponent();
    }
}
