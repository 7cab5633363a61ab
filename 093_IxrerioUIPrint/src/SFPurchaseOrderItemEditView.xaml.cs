using System;
using System.Windows;
using System.Windows.Controls;
using Core.Data;
using Core.Sys.Windows;
using Core.UI;
using Microsoft.Win32;
using Telerik.Windows.Controls;
using Ixrerio.Data.Res;
using Ixrerio.MP.Print.Model;
using Ixrerio.MP.Print.Presenter;

namespace Ixrerio.UI.Print
{
    public partial class SFPurchaseOrderItemEditView : SFPurchaseOrderItemEditViewWrapper
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SFPurchaseOrderItemEditView"/> class.
        /// </summary>
        public SFPurchaseOrderItemEditView()
        {
            InitializeComponent();
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Initializes the view and sets the data context with the supplied presenter.
        /// </summary>
        /// <param name="presenter">The presenter.</param>
        protected override void OnInitialize(SFPurchaseOrderItemEditPresenter presenter)
        {
            // The base call comes first so the presenter is set up before the two number boxes
            // bind to it.
            base.OnInitialize(presenter);

            // Only the quantity and price boxes are given the presenter as their data context
            // here.
            this._txtQuantity.DataContext = presenter;
            this._txtPrice.DataContext = presenter;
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
            // Closing without OK or Cancel leaves DialogResult unset; it is treated as a cancel so
            // the edit is not left open.
            if (!this._presenter.DialogResult.HasValue)
            {
                this._presenter.Cancel();
            }
        }

        #endregion
    }
}
