/*
 * Lets a caller name a property with a lambda such as () => Name instead of a string. The member
 * name is read from the expression body and passed to the handler's string OnChange. A null
 * expression passes a null name.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;

namespace Core.Sys
{
    public static class INotifyPropertyChangedExtensions
    {
        public static void OnChange<T>([NotNull] this INotifyPropertyChangedHandler handler, [CanBeNull] Expression<Func<T>> propertyExpression)
        {
            string propertyName = null;
            if (propertyExpression != null)
            {
                // Throws InvalidCastException if the body is not a member access, for example ()
                // => a + b.
                propertyName = ((MemberExpression) propertyExpression.Body).Member.Name;
            }
            handler.OnChange(propertyName);
        }
    }
}
