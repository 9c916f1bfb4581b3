using System.Linq.Expressions;

namespace renbetro.Base;

/// <summary>
/// A bindable object that raises PropertyChanged for a property named by an expression: RaisePropertyChanged(() => Value).
/// </summary>
public abstract class ExtendedBindableObject : BindableObject
{
    public void RaisePropertyChanged<T>(Expression<Func<T>> property)
    {
        OnPropertyChanged(((MemberExpression)property.Body).Member.Name);
    }
}
