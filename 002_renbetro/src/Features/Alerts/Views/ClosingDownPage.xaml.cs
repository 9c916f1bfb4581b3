/*
 * Page that passes the view model it is given to the generic base page, then builds its XAML
 * layout.
 */
using renbetro.Base.Views;
using renbetro.Base.ViewModels;
using renbetro.Features.Alerts.ViewModels;

namespace renbetro.Features.Alerts.Views;

public partial class ClosingDownPage : BaseContentPage<ClosingDownPageViewModel>
    {
        public ClosingDownPage(ClosingDownPageViewModel viewModel) : base(viewModel)
        {
            // The base constructor has already run with the view model before the layout loads.
            InitializeComponent();
        }
}
