using Core.Sys;
using System.Windows;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace Core.UI
{
    /// <summary>
    /// Pricing-only editor.
    /// </summary>
    public class PricingComboBox
    : SmartEditorNew
    {
        #region Constructor
        public PricingComboBox()
        {

        }
        #endregion

        #region Protected Method
        /// <summary>
        /// Handles key down.
        /// </summary>
        /// <param name="e">Arguments</param>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // handle escape and dropdown
            if (e.Key == Key.Escape)
            {//clear out the field
                #region Key - 'Escape'
                // Escape clears the selection by setting an empty string as the selected item,
                // then closes the list.
                SelectedItem = string.Empty;
                IsDropDownOpen = false;
                #endregion
            }
            else if (IsDropDownOpen == false)
            {
                #region Other Keys
                // force open the dropdown list if its not open yet
                IsDropDownOpen = true;
                #endregion
            }

            // propagate down stream event
            base.OnPreviewKeyDown(e);
        }
        #endregion

    }//end:class
}//end:namespace
