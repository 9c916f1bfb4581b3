/*
 * Employee identity as saved to storage and exposed by the employee service.
 */
namespace renbetro.Services.Employee.Models {
    public class EmployeeData {
        public string Id { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
    }
}
