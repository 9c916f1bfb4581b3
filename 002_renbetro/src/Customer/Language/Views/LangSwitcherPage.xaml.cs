using renbetro.Base.Views;
using renbetro.Constants;
using renbetro.Customer.Language.Services;
using renbetro.Customer.Language.ViewModels;
using renbetro.Helpers;
using renbetro.Services.Language;
using renbetro.Services.Language.LanguageModels;

namespace renbetro.Customer.Language.Views;

public partial class LangSwitcherPage : BaseContentPage<LangSwitcherViewModel>
{
}
