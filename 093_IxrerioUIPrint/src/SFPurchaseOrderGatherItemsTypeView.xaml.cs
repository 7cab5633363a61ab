using System;
using System.Windows;
using System.Windows.Forms;

using Core.Data;
using Core.Sys;
using Core.Sys.Windows;
using Core.UI;
using Telerik.Windows.Controls;
using Ixrerio.MP.Print.Model;
using Ixrerio.MP.Print.Presenter;

namespace Ixrerio.UI.Print
{
    public partial class SFPurchaseOrderGatherItemsTypeView : SFPurchaseOrderGatherItemsTypeViewWrapper
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SFPurchaseOrderGatherItemsTypeView"/> class.
        /// </summary>
        public SFPurchaseOrderGatherItemsTypeView()
        {
            InitializeComponent();
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Handles the Closed event of the Window control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void Window_Closed(object sender, System.EventArgs e)
        {
            // No dialog result means the window was closed some other way than OK or Cancel, such
            // as the title bar; treat that as a cancel so the presenter always ends with a result.
            if (!this._presenter.DialogResult.HasValue)
            {
                this._presenter.Cancel();
            }
        }

        #endregion
    }
}
