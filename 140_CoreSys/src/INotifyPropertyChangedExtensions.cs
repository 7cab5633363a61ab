/*
 * Calls the handler's OnChange with the property name taken from a lambda such as () => Name, or
 * with null when no expression is given. A body that is not a member access throws
 * InvalidCastException.
 */
using Core.Sys.NoRes;
using System.Linq.Expressions;

namespace Core.Sys
{
	public static class INotifyPropertyChangedExtensions
	{
		public static void OnChange<T>([NotNull] this INotifyPropertyChangedHandler handler, [CanBeNull] Expression<System.Func<T>> propertyExpression)
		{
			string propertyName = null;
			if (propertyExpression != null)
			{
				propertyName = ((MemberExpression)propertyExpression.Body).Member.Name;
			}
			handler.OnChange(propertyName);
		}
	}
}
