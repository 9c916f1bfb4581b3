/*
 * Shows the signed-in employee's data and logs out when verification is lost. The constructor runs
 * the status handler once with the service's current IsVerified flag. After that,
 * EmployeeStatusUpdateEvent messages from the bus drive the same handler between SubscribeEvents
 * and UnsubscribeEvents. A verified status copies the service's Employee into the bound property;
 * an unverified status runs Logout, which returns the app to LegalPage.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using EventBus.Maui.Interfaces;
using renbetro.Base.ViewModels;
using renbetro.Events;
using renbetro.Services.Employee;
using renbetro.Services.Employee.Models;


namespace renbetro.Employee.Account.ViewModels
{
    public partial class AccountEmployeeOverviewPageViewModel : ViewModelBase
    {
        #region Variables
        /// <summary>
        /// Set once in the constructor; both the status handler and Logout read from it.
        /// </summary>
        private IEmployeeService _employeeService;
        #endregion

        #region Properties

        /// <summary>
        /// Handle returned by SubscribeEvents; UnsubscribeEvents passes it back to the bus, so call
        /// the two in that order.
        /// </summary>
        private ISubscription<EmployeeStatusUpdateEvent> EmployeeStatusUpdateEventSub { get; set; }

        [ObservableProperty]
        private EmployeeData accountEmployeeData;

        /// <summary>
        /// Gives an empty string until employee data is loaded, otherwise "Lastname, Firstname".
        /// </summary>
        public string EmployeeFullName => AccountEmployeeData == null ? string.Empty : $"{AccountEmployeeData.Lastname}, {AccountEmployeeData.Firstname}";
        #endregion

        public AccountEmployeeOverviewPageViewModel(IEmployeeService employeeService)
        {
            try
            {
                _employeeService = employeeService;

                // Syncs the page with the service's current state, so an employee who is no longer
                // verified is logged out as soon as the view model is built.
                OnEmployeeStatusUpdateEventReceived(new EmployeeStatusUpdateEvent(_employeeService.IsVerified, false));
            }
            catch (Exception e)
            {
                Track.Exception($"{this}.ctor", e);
            }
        }

        public void SubscribeEvents()
        {
            try
            {
                EmployeeStatusUpdateEventSub = EventBus.Maui.MessageBus.Instance.Subscribe<EmployeeStatusUpdateEvent>(OnEmployeeStatusUpdateEventReceived);
            }
            catch (Exception e)
            {
                Track.Exception($"{this}.SubscribeEvents", e);
            }
        }

        public void UnsubscribeEvents()
        {
            try
            {
                EventBus.Maui.MessageBus.Instance.UnSubscribe(EmployeeStatusUpdateEventSub);
            }
            catch (Exception e)
            {
                Track.Exception($"{this}.UnsubscribeEvents", e);
            }
        }

        [RelayCommand]
        private void Logout()
        {
            try
            {
                _employeeService.Logout();

                // Analytics and Shell navigation run on the main thread; the "//" prefix makes
                // LegalPage an absolute route.
                MainThread.InvokeOnMainThreadAsync(() =>
                {
                    Real.AppAnalytics.Analytics.Instance.OnNavigateTo("LegalPage", null);
                    Shell.Current.GoToAsync("//LegalPage");
                });
            }
            catch (Exception e)
            {
                Track.Exception($"{this}.LogoutCommand", e);
            }
        }


        private void OnEmployeeStatusUpdateEventReceived(EmployeeStatusUpdateEvent e)
        {
            try
            {
                if (e.IsVerified)
                {
                    AccountEmployeeData = _employeeService.Employee;
                    // EmployeeFullName is computed from AccountEmployeeData, so it needs its own
                    // change notification for bindings to refresh.
                    OnPropertyChanged("EmployeeFullName");
                }
                else
                {
                    Logout();
                }
            }
            catch (Exception ex)
            {
                Track.Exception($"{this}.OnEmployeeStatusUpdateEventReceived", ex);
            }
        }
    }
}
