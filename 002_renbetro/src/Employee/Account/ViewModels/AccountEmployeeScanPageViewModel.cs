/*
 * Collects an employee id and a staff number, passes both to the employee service for
 * verification, and responds to the result. The result arrives as an EmployeeStatusUpdateEvent
 * from the message bus, but only while SubscribeEvents is active and before UnSubscribeEvents is
 * called. On success a message is shown and Shell navigates to the account overview under
 * LegalPage. On failure a message is shown and the page returns to scanner mode. Two flags switch
 * the page between the scanner and manual staff number entry.
 */
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using EventBus.Maui.Interfaces;
using renbetro.Base;
using renbetro.Base.ViewModels;
using renbetro.Events;
using renbetro.Services.Employee;


namespace renbetro.Employee.Account.ViewModels
{
    public partial class AccountEmployeeScanPageViewModel : ViewModelBase
    {
        #region Variables
        private IEmployeeService _employeeService;
        #endregion

        #region Properties

        /// <summary>
        /// Holds the subscription created in SubscribeEvents so that UnSubscribeEvents can release
        /// the same handle.
        /// </summary>
        private ISubscription<EmployeeStatusUpdateEvent> EmployeeStatusUpdateEventSub { get; set; }

        [ObservableProperty]
        private string employeeId;

        [ObservableProperty]
        private string staffNumber;

        /// <summary>
        /// IsScannerVisible and IsStaffNumberEntryVisible are always set as opposites here, so only
        /// one input mode shows at a time.
        /// </summary>
        [ObservableProperty]
        private bool isScannerVisible;

        [ObservableProperty]
        private bool isStaffNumberEntryVisible;
        #endregion

        public AccountEmployeeScanPageViewModel(IEmployeeService employeeService)
        {
            _employeeService = employeeService;

            IsScannerVisible = true;
            IsStaffNumberEntryVisible = false;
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

        public void UnSubscribeEvents()
        {
            try
            {
                EventBus.Maui.MessageBus.Instance.UnSubscribe(EmployeeStatusUpdateEventSub);
            }
            catch (Exception e)
            {
                Track.Exception($"{this}.UnSubscribeEvents", e);
            }
        }

        [RelayCommand]
        private void SubmitEmployeeData()
        {
            try
            {
                // Both values must be non-empty. For example, an EmployeeId of "" with any
                // StaffNumber returns here without calling Verify.
                if (string.IsNullOrEmpty(EmployeeId) || string.IsNullOrEmpty(StaffNumber))
                {
                    return;
                }
                // Verify takes the staff number first and the id second. Its result comes back
                // through the status event, not through this command.
                _employeeService.Verify(StaffNumber, EmployeeId);
            }
            catch (Exception e)
            {
                Track.Exception($"{this}.SubmitPasswordChangesCommandAction", e);
            }
        }


        private void OnEmployeeStatusUpdateEventReceived(EmployeeStatusUpdateEvent e)
        {
            try
            {
                if (e.IsVerified)
                {
                    Toast.MakeText("Du wurdest erfolgreich verifiziert.", ToastDuration.Long);
                    // Navigation is sent to the main thread. The route places
                    // AccountEmployeeOverviewPage on top of LegalPage.
                    MainThread.InvokeOnMainThreadAsync(async () =>
                    {
                        Real.AppAnalytics.Analytics.Instance.OnNavigateTo("AccountEmployeeOverviewPage", null);
                        await Shell.Current.GoToAsync("//LegalPage/AccountEmployeeOverviewPage");
                    });
                }
                else
                {
                    Toast.MakeText("Wir konnten dich nicht verifizieren.", ToastDuration.Long);
                    // After a failed verification the page goes back to scanner mode for a new
                    // attempt.
                    IsScannerVisible = true;
                    IsStaffNumberEntryVisible = false;
                }
            }
            catch (Exception ex)
            {
                Track.Exception($"{this}.OnEmployeeStatusUpdateEventReceived", ex);
            }
        }
    }
}
