namespace renbetro.Customer.Account.Views;

public partial class SettingsPage
{
}
