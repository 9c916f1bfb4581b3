/*
 * Lets pages declare their view model type and read the binding context already cast to it.
 */
namespace renbetro.Base.Views
{
    using renbetro.Base.ViewModels;

    public abstract class BaseContentPage<TViewModel> : BaseContentPage
        where TViewModel : ViewModelBase
    {
        protected BaseContentPage(TViewModel viewModel) : base(viewModel)
        {
        }

        /// <summary>
        /// Hides, not overrides: base-typed references still see the untyped property.
        /// </summary>
        public new TViewModel BindingContext => (TViewModel)base.BindingContext;
    }
}
