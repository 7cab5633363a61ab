using Core.UI;
using System.Windows;
using Telerik.Windows.Controls;
using System.Windows.Controls;
using Core.UI.WPF;

namespace Ixrerio.UI.EWD
{
    public partial class ViewFiltersResourceDictionary
    {
        public ViewFiltersResourceDictionary()
        {
            InitializeComponent();
        }

        #region Event Handlers
        /// <summary>
        /// Runs for combo boxes instantiated from this dictionary's templates; one with no
        /// templated parent is ignored.
        /// </summary>
        private void RadComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RadComboBox rawCb = (RadComboBox)sender;
            FrameworkElement templatedParent = (FrameworkElement)rawCb.TemplatedParent;
            if (templatedParent != null)
            {
                //templates may or may not be the parent of the combobox; this is the crazy way of getting to the TemplateControl
                TemplatedControl templateControl = (TemplatedControl)templatedParent.Parent.GetTemplateChildByName("_templateControl");
                templateControl.SetContentTemplate();
            }
        }
        #endregion
    }
}
