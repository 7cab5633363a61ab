using System.Windows;
using System.Windows.Controls;
using Core.UI.WPF;
using Ixrerio.MP.EWD.ViewModel;

namespace Ixrerio.UI.EWD
{
    /// <summary>
    /// supports Dynamic Template Selection
    /// </summary>
    public class FilterRuleTemplateSelector : ControlTemplateSelector
    {
        /// <summary>
        /// When overridden in a derived class, returns a <see cref="T:System.Windows.Controls.ControlTemplate"/> based on custom logic.
        /// </summary>
        /// <param name="item">The data object for which to select the template.</param>
        /// <param name="container">The data-bound object.</param>
        /// <returns>
        /// Returns a <see cref="T:System.Windows.Controls.ControlTemplate"/> or null. The default value is null.
        /// </returns>
        public override ControlTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Only templated controls are handled; any other container gets no template.
            var tC = container as TemplatedControl;
            var element = tC;
            if (element == null) return null;

            if (item is FilterBindingObject)
            {
                // Each base type maps to one template key in the control's own Resources; a base
                // type without a case, or a key that is absent there, yields null.
                switch (((FilterBindingObject)item).BaseType)
                {
                    case FilterBindingObject.FilterBaseType.TrueFalse:
                        // The indexer looks only in this element's dictionary, not its ancestors,
                        // unlike FindResource.
                        return element.Resources["_booleanTemplate"] as ControlTemplate;
                       
                    case FilterBindingObject.FilterBaseType.Amount:
                        return element.Resources["_amountTemplate"] as ControlTemplate;

                    case FilterBindingObject.FilterBaseType.StringValue:
                        return element.Resources["_stringTemplate"] as ControlTemplate;

                    case FilterBindingObject.FilterBaseType.Status:
                        return element.Resources["_statusTemplate"] as ControlTemplate;

                    case FilterBindingObject.FilterBaseType.DateTime:
                        return element.Resources["_dateTemplate"] as ControlTemplate;
                        
                    case FilterBindingObject.FilterBaseType.MultiSelect:
                        return element.Resources["_multiSelectTemplate"] as ControlTemplate;

                    case FilterBindingObject.FilterBaseType.Contact:
                        return element.Resources["_contactTemplate"] as ControlTemplate;
                }
            }
            return null;
        }
    }
}
