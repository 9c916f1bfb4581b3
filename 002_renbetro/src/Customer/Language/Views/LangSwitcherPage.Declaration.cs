using renbetro.Base.Views;
using renbetro.Customer.Language.ViewModels;
using renbetro.Services.Language;

namespace renbetro.Customer.Language.Views;

public partial class LangSwitcherPage : BaseContentPage<LangSwitcherViewModel>
{
}
