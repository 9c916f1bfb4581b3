/*
 * Script manager that does nothing when the current URL changes.
 */
using renbetro.Base.Hybrid;

namespace renbetro.Customer.Dashboard.Helper
{
    public class PromotionScriptManager : BaseScriptManager
    {
        protected override void OnCurrentUrlChanged() { }
    }
}
