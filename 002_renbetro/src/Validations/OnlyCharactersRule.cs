/*
 * Accepts only a non-null string of one or more ASCII letters, German umlauts, ß, hyphens or
 * spaces, so null and empty strings both fail.
 */
using System.Text.RegularExpressions;

namespace renbetro.Validations;

public class OnlyCharactersRule<T> : IValidationRule<T>
{
    public string ValidationMessage
    {
        get;
        set;
    }

    public bool Check(T value)
    {
        if (value is null)
        {
            return false;
        }

        var str = value as string;
        Regex regex = new Regex("^[a-zA-ZÄäÖöÜüß\\- ]+$");
        return regex.Match(str).Success;
    }
}
