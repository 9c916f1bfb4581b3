/*
 * Generic rule contract: Check returns a bool for a value of type T, and ValidationMessage is
 * settable text.
 */
namespace renbetro.Validations
{
    public interface IValidationRule<T>
    {
        string ValidationMessage { get; set; }

        bool Check(T value);
    }
}
