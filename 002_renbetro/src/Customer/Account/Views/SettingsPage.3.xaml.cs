using renbetro.Base.Views;
using renbetro.Customer.Account.ViewModels;
using System.Runtime.CompilerServices;

namespace renbetro.Customer.Account.Views;

[XamlFilePath("Customer/Account/Views/SettingsPage.xaml")]
public partial class SettingsPage : BaseContentPage<SettingsPageViewModel>
{
}
