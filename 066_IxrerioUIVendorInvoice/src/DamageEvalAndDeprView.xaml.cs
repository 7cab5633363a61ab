using System;
using System.Windows;
using Core.UI;
using Ixrerio.MP.Proj.Presenter.VendorInvoice;

namespace Ixrerio.UI.VendorInvoice
{
    ///<Summary>
    /// Interaction logic for DamageEvalAndDeprView.xaml
    ///</Summary>
    public partial class DamageEvalAndDeprView
    {

        #region Constructors

        ///<summary>
        /// Constructor
        ///</summary>
        public DamageEvalAndDeprView()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Methods

        #region Protected Methods

        /// <summary>
        /// Raises the <see cref="Window.ContentRendered"/> event.		 
        /// </summary>
        /// <param name="e">Event data</param>
        protected override void OnContentRendered(EventArgs e)
        {
            // The base call runs first so the event is still raised.
            base.OnContentRendered(e);
            // Sizing to content is set only after the first render, so the tabs added by then
            // decide the window size.
            SizeToContent = SizeToContent.WidthAndHeight;
        }

        #endregion Protected Methods

        #endregion Methods
    }
}
