/*
 * Holds what a validator markup setting resolves to: the presenter method name, the control
 * property's name and its reflected PropertyInfo.
 */
using System.Reflection;

namespace Core.UI
{
    public class ValidatorMapping
    {
        public string MethodName
        {
            get;
            set;
        }

        public PropertyInfo Property
        {
            get;
            set;
        }

        public string PropertyName
        {
            get;
            set;
        }
    }
}
