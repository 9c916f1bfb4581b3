using renbetro.Base.Views;
using renbetro.Customer.Dashboard.ViewModels;
using Microsoft.Maui.Controls;
using VelreVel.AppBackend.Model;

namespace renbetro.Customer.Dashboard.Views;

public partial class DashboardPage : BaseContentPage<DashboardPageViewModel>
{
}
