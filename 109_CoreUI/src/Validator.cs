using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Core.UI
{
    /// <summary>
    /// Used to mark the Property and Method which verifies the 
    /// Property's Value.
    /// 
    /// Used with the WPF markupextension where the third value
    /// is the Property to verify.
    /// 
    /// If no property is specified, WPF will assume the type is TextBox and
    /// the default control to be checked is Text.
    /// </summary>
    [MarkupExtensionReturnType(typeof(ValidatorMapping))]
    public class Validator : MarkupExtension
    {
        private string _methodName;
        private string _property;

        public string MethodName
        { 
            get { return _methodName;} 
            set { _methodName = value;} 
        }

        public string Property
        {
            get { return _property; }
            set { _property = value;}
        }

        /// <summary>
        /// Constructor taking the name of the presenter's validating method.
        /// </summary>
        public Validator(string methodName)
        {    
            MethodName = methodName;

        }
        public Validator()
        {    
            
        }

        /// <summary>
        /// Builds the mapping while the XAML loads. With no Property given, a TextBox target uses
        /// Text.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            var target = (DependencyObject)((IProvideValueTarget)serviceProvider.GetService(typeof(IProvideValueTarget))).TargetObject;

            if(Property == null && target is TextBox)
                Property = "Text";

            // GetProperty returns null when no public property has this name.
            var propertyInfo = target.GetType().GetProperty(Property);

            return new ValidatorMapping { MethodName = this.MethodName, Property = propertyInfo, PropertyName = this.Property };
        }
    }
}
