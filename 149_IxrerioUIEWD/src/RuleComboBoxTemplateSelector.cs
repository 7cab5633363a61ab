using System.Windows;
using System.Windows.Controls;
using Core.UI.WPF;
using Ixrerio.MP.EWD.ViewModel;
namespace Ixrerio.UI.EWD
{
    /// <summary>
    /// supports Custom Template Selection
    /// </summary>
    public class RuleComboBoxTemplateSelector : ControlTemplateSelector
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
            // Both the item and the container must be of the expected types, otherwise no template
            // is chosen and null is returned.
            var bItem = item as FilterBindingObject;
            var tC = container as TemplatedControl;
            var element = tC;
            if (element == null || bItem == null) return null;

            // FindResource walks up the element tree and application resources, and throws if the
            // key is missing rather than returning null.
            return element.FindResource("_comboBoxRuleTemplate") as ControlTemplate;
        }
    }
}
