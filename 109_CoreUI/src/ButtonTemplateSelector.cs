/*
 * A DataTemplateSelector that adds no overrides, so template choice falls to the base class.
 */
using Core.MP;
using System.Windows;
using System.Windows.Controls;

namespace Core.UI
{
    public class ButtonTemplateSelector : DataTemplateSelector
    {
        public ButtonTemplateSelector()
        {
        }
    }
}
