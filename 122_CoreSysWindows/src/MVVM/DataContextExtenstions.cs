/*
 * Reads a public instance property of any object by name through reflection and casts the value to
 * the requested type; a missing property or getter, or a value of another type, ends in an
 * exception.
 */
using System.Reflection;
using Core.Sys.NoRes;

namespace Core.Sys.Windows.MVVM
{
    public static class DataContextExtenstions
    {
        public static PropertyType GetProperty<PropertyType>([NotNull]this object dataContext, [NotNull] string propertyName)
        {
            var prop = dataContext.GetType().GetProperty(propertyName);
            var propGetter = prop.GetGetMethod();
            var result = propGetter.Invoke(dataContext, new object[0]);
            return (PropertyType)result;
        }
    }
}
