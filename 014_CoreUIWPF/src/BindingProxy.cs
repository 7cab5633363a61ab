/*
 * Holds one arbitrary object in the Data dependency property, so bindings can set and read that
 * value.
 */
using System.Windows;

namespace Core.UI.WPF {
    public class BindingProxy : Freezable {
        public static readonly DependencyProperty DataProperty = DependencyProperty.Register(
            "Data",
            typeof( object ),
            typeof( BindingProxy )
        );

        public object Data {
            get {
                return GetValue( DataProperty );
            }

            set {
                SetValue( DataProperty, value );
            }
        }

        /// <summary>
        /// Freezable builds clones and copies from this, so it must return a new instance of this
        /// type.
        /// </summary>
        protected override Freezable CreateInstanceCore() {
            return new BindingProxy();
        }
    }
}
