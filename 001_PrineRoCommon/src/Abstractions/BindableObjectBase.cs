using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace PrineRo.Common.Abstractions
{
    /// <summary>
    /// Base for bindable models. PropertyChanged is raised only when a setter actually changes the
    /// stored value.
    /// </summary>
    public class BindableObjectBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertiesChanged(params Expression<System.Func<object>>[] properties)
        {
            foreach (Expression<System.Func<object>> property in properties)
            {
                OnPropertyChanged(property);
            }
        }

        protected void OnPropertyChanged<T>(Expression<System.Func<T>> property)
        {
            OnPropertyChanged(GetPropertyName(property));
        }

        protected void OnPropertyChanged(string propertyName = null)
        {
            // Null or empty names are dropped, so calling with no argument never signals that all
            // properties changed.
            if (string.IsNullOrEmpty(propertyName))
                return;

            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected bool SetValue<T>(ref T local, T newValue, [CallerMemberName]string propertyName = null)
        {
            // Uses the value's own Equals, so assigning an equal but distinct object raises
            // nothing and returns false.
            if (Equals(local, newValue))
                return false;
            
            local = newValue;
            OnPropertyChanged(propertyName);

            return true;
        }

        /// <summary>
        /// Raises the listed properties instead of the caller's name, for values that depend on
        /// this field.
        /// </summary>
        protected bool SetValue<T>(ref T local, T newValue, params Expression<System.Func<object>>[] properties)
        {
            if (Equals(newValue, local))
                return false;

            local = newValue;
            OnPropertiesChanged(properties);

            return true;
        }

        private static string GetPropertyName<T>(Expression<System.Func<T>> property)
        {
            LambdaExpression lambda = property;

            // A value-type property returned as object is wrapped in a Convert node, which is
            // unwrapped here. Any other non-member body throws InvalidCastException.
            MemberExpression memberExpression =
                (lambda.Body is UnaryExpression body && body.Operand is MemberExpression)
                ? (MemberExpression) body.Operand
                : (MemberExpression) lambda.Body;

            return memberExpression.Member.Name;
        }
    }
}
