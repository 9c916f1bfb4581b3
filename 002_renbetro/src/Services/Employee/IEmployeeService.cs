/*
 * Declares employee verification by staff number and id, the verified flag, employee data, start
 * and logout.
 */
using renbetro.Services.Employee.Models;

namespace renbetro.Services.Employee {
    public interface IEmployeeService {
        bool IsVerified { get; set; }

        EmployeeData Employee { get; }

        Task Verify(string staffNo, string id);

        void Start();

        void Logout();
    }
}
