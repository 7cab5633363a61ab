/*
 * Base for subclasses that choose a ControlTemplate from an item and its container.
 */
using System.Windows;
using System.Windows.Controls;

namespace Core.UI.WPF {
    public abstract class ControlTemplateSelector {
        public abstract ControlTemplate SelectTemplate( object item, DependencyObject container );
    }
}
