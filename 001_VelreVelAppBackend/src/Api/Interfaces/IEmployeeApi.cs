/*
 * Refit client declaration that posts an EmployeeVerificationRequest and wraps the nullable
 * verification result in ApiResponse.
 */
using VelreVel.AppBackend.Model;
using Refit;

namespace VelreVel.AppBackend.Api.Interfaces;

public interface IEmployeeApi
{
    [Post("/api/v1/Employee/")]
    Task<ApiResponse<EmployeeVerificationResponse?>> Verify([Header("X-API-Authorization")] string authToken, [Body] EmployeeVerificationRequest body);
}
