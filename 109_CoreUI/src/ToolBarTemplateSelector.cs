using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using Core.Data.Res;
using Core.Sys;

namespace Core.UI {
    /// <summary>
    /// TemplateSelector for the ToolBars ItemSource, defaults to the Button Template
    /// </summary>
    public class ToolBarTemplateSelector : DataTemplateSelector 
    {
        /// <summary>
        /// Default is Button
        /// </summary>
        private ButtonTemplateSelector _buttonTemplateSelector = new ButtonTemplateSelector();
        #region Class Overrides
        public override DataTemplate SelectTemplate([CanBeNull]object item, [NotNull]DependencyObject container)
        {
            // Separators get the shared "ToolBarSeparator" resource, which comes back null if that
            // resource is not a DataTemplate. Every other item, null included, goes to the button
            // selector.
            if (item is ToolBarSeparatorController)
                return ResourceDictionaryBase.GetResource("ToolBarSeparator") as DataTemplate;
            return _buttonTemplateSelector.SelectTemplate(item, container);
        }
        #endregion
    }
}
