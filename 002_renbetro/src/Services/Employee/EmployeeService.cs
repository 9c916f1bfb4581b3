/*
 * Holds the employee verification state and keeps the verified employee in storage. Start restores
 * any saved employee and treats that as verified without a network call. Verify checks staff
 * number and id against the backend, then updates memory and storage and publishes an
 * EmployeeStatusUpdateEvent. Logout clears both memory and storage without publishing.
 */
using System.Diagnostics;
using EventBus.Maui;
using renbetro.Events;
using renbetro.Services.Employee.Models;
using renbetro.Services.Storage;
using VelreVel.AppBackend.Api;
using VelreVel.AppBackend.Model;

namespace renbetro.Services.Employee {
    public class EmployeeService : IEmployeeService {
        IStorageService _storageService;
        EmployeeApiInterface _employeeApi;

        public bool IsVerified { get; set; }
        public EmployeeData Employee { get; private set; }

        public EmployeeService(IStorageService storageService, EmployeeApiInterface employeeApi) {
            string tag = String.Concat(this, ".Ctor");
            try {
                _storageService = storageService;
                _employeeApi = employeeApi;

                Employee = null;
                IsVerified = false;

            } catch (Exception ex) {
                Track.Exception(tag, ex);
            }
        }

        /// <summary>
        /// If either argument is null or empty, it returns with no state change and no event.
        /// </summary>
        public async Task Verify(string staffNo, string id) {
            string tag = String.Concat(this, ".Verify");
            try {
                if (String.IsNullOrEmpty(staffNo) || String.IsNullOrEmpty(id)) {
                    return;
                }

                EmployeeVerificationResponse response = await _employeeApi.Verify(staffNo, id);
                // Memory and storage stay as they are, but the published event still reports the
                // employee as not verified.
                if (response == null) {
                    // no network, reset status but do not log out
                    // we will try to reverify on next start-up or once the app resumes
                    EventBus.Maui.MessageBus.Instance.Publish(new EmployeeStatusUpdateEvent(false, false)); // notify UI of status change
                    return;
                }

                if (response.IsVerified) {
                    // Keeps the id that was passed in and the names from the response; the staff
                    // number is not stored.
                    Employee = new EmployeeData() { Firstname = response.Firstname, Lastname = response.Lastname, Id = id };
                    IsVerified = true;
                    _storageService.SaveEmployeeData(Employee);
                    EventBus.Maui.MessageBus.Instance.Publish(new EmployeeStatusUpdateEvent(true, false));
                    return;
                }

                // no longer verified, log out
                Employee = null;
                IsVerified = false;
                _storageService.DeleteEmployeeData();
                EventBus.Maui.MessageBus.Instance.Publish(new EmployeeStatusUpdateEvent(false, false)); // notify UI of status change

            } catch (Exception ex) {
                Track.Exception(tag, ex);
            }
        }

        public void Start() {
            Debug.WriteLine($"{this}.Start");
            Employee = _storageService.GetEmployeeData();
            // Verified means only that stored data exists; the backend is not asked.
            IsVerified = Employee != null;
        }

        /// <summary>
        /// Unlike Verify, this publishes no status event, so listeners are not told.
        /// </summary>
        public void Logout() {
            Debug.WriteLine($"{this}.Logout");
            Employee = null;
            IsVerified = false;
            _storageService.DeleteEmployeeData();
        }
    }
}
