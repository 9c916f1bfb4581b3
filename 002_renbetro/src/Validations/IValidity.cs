/*
 * Contract exposing one readable and writable IsValid flag for implementers.
 */
namespace renbetro.Validations
{
    public interface IValidity
    {
        bool IsValid { get; set; }
    }
}
