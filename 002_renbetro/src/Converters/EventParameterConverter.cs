using System.Globalization;
using renbetro.Base;

namespace renbetro.Converters;

/// <summary>Event arguments (value) and the sender (parameter) as one EventParameterObject.</summary>
public class EventParameterConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => new EventParameterObject(parameter, value as EventArgs);

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => (value as EventParameterObject)?.EventArgs;
}
