/*
 * Holds a bindable value together with its validation rules, error messages and validity flag, and
 * raises a change notification whenever one of these properties is set. Callers add rules through
 * the Validations list. Validate runs every rule against the current Value, collects the message
 * of each rule that fails, and sets IsValid to true only when none fail.
 */
using renbetro.Base;
using System.Collections.Generic;
using System.Linq;

namespace renbetro.Validations;

public class ValidatableObject<T> : ExtendedBindableObject, IValidity
{
    private readonly List<IValidationRule<T>> _validations;

    private List<string> _errors;

    private T _value;

    private bool _isValid;

    public List<IValidationRule<T>> Validations => _validations;

    public List<string> Errors
    {
        get
        {
            return _errors;
        }
        set
        {
            _errors = value;
            RaisePropertyChanged(() => Errors);
        }
    }

    public T Value
    {
        get
        {
            return _value;
        }
        set
        {
            _value = value;
            RaisePropertyChanged(() => Value);
        }
    }

    public bool IsValid
    {
        get
        {
            return _isValid;
        }
        set
        {
            _isValid = value;
            RaisePropertyChanged(() => IsValid);
        }
    }

    public ValidatableObject()
    {
        // Starts out valid with no errors until Validate is first called.
        _isValid = true;
        _errors = new List<string>();
        _validations = new List<IValidationRule<T>>();
    }

    public bool Validate()
    {
        Errors.Clear();
        var enumerable = from v in _validations
                         where !v.Check(Value)
                         select v.ValidationMessage;
        // Replacing the list raises a change notification for Errors, which the earlier Clear on
        // its own does not.
        Errors = enumerable.ToList();
        IsValid = !Errors.Any();
        return IsValid;
    }
}
